// A small working replacement for the three iTween calls that src/ makes, written from those
// callers: each tween is a component on its object, run by the object's Update.
using System;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
	Vector3 from, target;
	float time, elapsed;
	bool punch;

	/// <summary>Swings the scale about where it was, dying away, and back there exactly at the end.</summary>
	public static void PunchScale(GameObject target, Vector3 amount, float time) =>
		Add(target, target.transform.localScale, amount, time, true);

	/// <summary>Eases the position out to the target, reached exactly when the time is up.</summary>
	public static void MoveTo(GameObject target, Vector3 position, float time) =>
		Add(target, target.transform.position, position, time, false);

	/// <summary>Ends every iTween tween on the object where it stands.</summary>
	public static void Stop(GameObject target)
	{
		foreach (iTween tween in target.components.OfType<iTween>().ToArray())
			Destroy(tween);
	}

	static void Add(GameObject go, Vector3 from, Vector3 target, float time, bool punch)
	{
		iTween tween = go.AddComponent<iTween>();
		tween.from = from;
		tween.target = target;
		tween.time = time;
		tween.punch = punch;
	}

	void Update()
	{
		elapsed = Math.Min(elapsed + Time.deltaTime, time);
		float k = time > 0 ? elapsed / time : 1.0f;
		if (punch)
			transform.localScale = from + target * (float)(Math.Sin(k * Math.PI * 6) * (1 - k));
		else
			transform.position = k < 1.0f ? from + (target - from) * (float)(1 - Math.Pow(1 - k, 3)) : target;
		if (k >= 1.0f) Destroy(this);
	}
}
