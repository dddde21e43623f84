/*
 * Flickers a UITexture between OffState and OnState, like a sign lighting up. Each enable resets
 * it to OffState and restarts TitleDirctionEffect, and each disable stops it. One pass waits
 * Dealay, flickers for about 1.4 s, holds OnState for 10 s and then starts itself again.
 */
using UnityEngine;
using System.Collections;

public class UITitleDirction : MonoBehaviour {


    public  Texture2D OffState          = null;
    public  Texture2D OnState           = null;

    public  UITexture _myTexture        = null;

    public  float       Dealay          = 0.0f;

    private void OnEnable()
    {
        _myTexture.mainTexture = OffState;
        
        // Stopping first keeps a re-enable from running two flicker sequences at once.
        StopCoroutine("TitleDirctionEffect");
        StartCoroutine("TitleDirctionEffect");

    }

	IEnumerator	TitleDirctionEffect ()
	{
        if(Dealay > 0.0f)
        { 
            yield return new WaitForSeconds(Dealay);
        }

		_myTexture.mainTexture = OffState;
        yield return new WaitForSeconds(0.01f);

        _myTexture.mainTexture = OnState; 
		yield return new WaitForSeconds(0.05f);

		_myTexture.mainTexture = OffState;
        yield return new WaitForSeconds(0.01f);

        _myTexture.mainTexture = OnState; 
        yield return new WaitForSeconds(0.05f);

        _myTexture.mainTexture = OffState;
        yield return new WaitForSeconds(0.02f);

        _myTexture.mainTexture = OnState;
        yield return new WaitForSeconds(0.1f);

        _myTexture.mainTexture = OffState;
        yield return new WaitForSeconds(0.03f);

        _myTexture.mainTexture = OnState;
        yield return new WaitForSeconds(0.1f);

        _myTexture.mainTexture = OffState;
        yield return new WaitForSeconds(0.2f);

        _myTexture.mainTexture = OnState;
        yield return new WaitForSeconds(0.2f);

        _myTexture.mainTexture = OffState;
        yield return new WaitForSeconds(0.03f);

        _myTexture.mainTexture = OnState;
        yield return new WaitForSeconds(0.3f);

        _myTexture.mainTexture = OffState;
        yield return new WaitForSeconds(0.3f);

        _myTexture.mainTexture = OnState;
        yield return new WaitForSeconds(10f);



        // The restart uses the same name, so OnDisable's stop still finds it, and each cycle
        // repeats the Dealay wait.
        StartCoroutine("TitleDirctionEffect");
    }

    private void OnDisable()
    {
        StopCoroutine("TitleDirctionEffect");
    }
}
