// A small working replacement for the NGUI members that src/ calls, written from those callers:
// widgets hold what the code sets on them (nothing is drawn), and TweenScale really tweens.
using UnityEngine;

public class UICamera : MonoBehaviour
{
	// What the caller sets for a frame: whether the touch is over an NGUI widget.
	public static bool isOverUI;
}

public class UITexture : MonoBehaviour
{
	public Texture2D mainTexture;
	public float alpha = 1.0f;
	public float fillAmount = 1.0f;
}

public class UILabel : MonoBehaviour
{
	public string text = "";
}

/// <summary>
/// Scales its object from where it stood at Begin to the target: it waits delay seconds, then runs
/// over duration seconds along animationCurve (0 to 1, overshoot kept), and ends on the target.
/// </summary>
public class TweenScale : MonoBehaviour
{
	public float duration = 1.0f;
	public float delay = 0.0f;
	public AnimationCurve animationCurve = new AnimationCurve(new Keyframe(0, 0, 0, 1), new Keyframe(1, 1, 1, 0));

	Vector3 from, to;
	float elapsed;

	/// <summary>Starts, or restarts, the object's one TweenScale.</summary>
	public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
	{
		TweenScale tween = go.GetComponent<TweenScale>() ?? go.AddComponent<TweenScale>();
		tween.from = go.transform.localScale;
		tween.to = scale;
		tween.duration = duration;
		tween.elapsed = 0.0f;
		tween.enabled = true;
		return tween;
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		if (elapsed < delay) return;
		float factor = duration > 0 ? System.Math.Min((elapsed - delay) / duration, 1.0f) : 1.0f;
		transform.localScale = factor < 1.0f ? from + (to - from) * animationCurve.Evaluate(factor) : to;
		if (factor >= 1.0f) enabled = false;
	}
}
