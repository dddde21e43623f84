using UnityEngine;
using System.Collections;

/// <summary>
/// White flash on the reward pop-up's EffectFX object: shown at full alpha, then faded out and
/// hidden.
/// </summary>
public class FxEffect : MonoBehaviour {

	public	void	whiteEffectStart ()
	{
		gameObject.SetActive(true);
		// Stopping first keeps a second reward from running two fades at once.
		StopCoroutine("WhiteEffect");
		StartCoroutine("WhiteEffect");
	}

	IEnumerator	WhiteEffect ()
	{
		// Alpha steps 1.0 down to 0.1, one step per 0.1 s, as the title screen fades back in.
		for (int i = 0; i < 10; ++i)
		{
			GetComponent<UITexture>().alpha = 1.0f - i / 10.0f;
			yield return new WaitForSeconds(0.1f);
		}
		gameObject.SetActive(false);
	}
}
