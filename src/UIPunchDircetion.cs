/*
 * Pops each object in Temp into view, one after another, whenever this component is enabled.
 * OnEnable shrinks them all to zero and starts UIPunchRotate. That coroutine waits first_Dealy,
 * then begins a TweenScale to full size with an overshoot curve for each object, 0.1 s apart.
 */
using UnityEngine;
using System.Collections;

public class UIPunchDircetion : MonoBehaviour
{
	private float duration = 0.2f;
	private float startDelay = 0.2f;
	private Vector3 scaleTo = new Vector3(1, 1, 1);
	
	/// <summary>
	/// Scale goes from 0, overshoots to 1.2 at 70% of the time and settles at 1.
	/// </summary>
	private AnimationCurve animationCurve = new AnimationCurve(
		new Keyframe(0, 0, 0, 1),
		new Keyframe(0.7f, 1.2f, 1f, 1),
		new Keyframe(1f, 1f, 1, 0));

	public	float			first_Dealy			= 0.0f;
	public	GameObject[]	Temp		= new GameObject[3];

	private	void	init ()
	{
		TweenScale tween = TweenScale.Begin(gameObject, duration, scaleTo);
		tween.duration = duration;
		tween.delay = startDelay;
		tween.animationCurve = animationCurve;
	}

	public	void	OnEnable()
	{
        StartCoroutine("UIPunchRotate");

        for (int i=0; i<Temp.Length; i++)
		{
            // Runs after StartCoroutine, but the coroutine's first yield puts every tween later,
            // so the objects always start from zero.
            Temp[i].transform.localScale = new Vector3(0.0f, 0.0f, 0.0f);

		}
    }
	

	IEnumerator UIPunchRotate ()
	{
		yield return new WaitForSeconds(first_Dealy);

        for (int i=0; i<Temp.Length; i++)
		{
            TweenScale tween = TweenScale.Begin(Temp[i], duration, scaleTo);
            tween.duration = duration;
            // Each tween waits a further 0.2 s, so object i starts growing about first_Dealy +
            // 0.1·i + 0.2 s after enable.
            tween.delay = startDelay;
            tween.animationCurve = animationCurve;

            yield return new WaitForSeconds(0.1f);
		}

		yield return new WaitForSeconds(0.1f);
		
    }
}
