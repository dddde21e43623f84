using UnityEngine;

/// <summary>
/// Pops the object in from zero scale on every enable and snaps it back to zero when it is
/// disabled.
/// </summary>
public class UIOpenDirction : MonoBehaviour
{
    private float duration = 0.2f;
    private float startDelay = 0.2f;
    private Vector3 scaleTo = new Vector3(1, 1, 1);

    /// <summary>
    /// Scale runs 0 at the start, overshoots to 1.2 at 70 % of the time, then settles at 1.
    /// </summary>
    private AnimationCurve animationCurve = new AnimationCurve(
        new Keyframe(0, 0, 0, 1),
        new Keyframe(0.7f, 1.2f, 1f, 1),
        new Keyframe(1f, 1f, 1, 0));

    void Awake()
    {
        gameObject.transform.localScale = new Vector3(0, 0, 0);
    }

    void OnEnable()
    {

        open();
    }

    void OnDisable()
    {
        close();
    }


    public void open()
    {

        init();


    }

    void init()
    {
        TweenScale tween = TweenScale.Begin(gameObject, duration, scaleTo);
        tween.duration = duration;
        tween.delay = startDelay;
        tween.animationCurve = animationCurve;
    }


    public void close()
    {
        setDisable();
    }

    /// <summary>
    /// Resetting scale to zero means the next enable starts its pop from nothing. An object hidden
    /// with its parent stays active, so it pops in again when the parent is shown.
    /// </summary>
    private void setDisable()
    {
        gameObject.transform.localScale = new Vector3(0, 0, 0);
        if (gameObject.activeInHierarchy)
        {
            gameObject.SetActive(false);
        }
    }
}
