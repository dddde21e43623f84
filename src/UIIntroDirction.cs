/*
 * Drives the title-screen intro. Start presses are ignored until 2.5 s of frame time have passed.
 * After that, OnButtonStart plays a one-time sequence: it enables the UITitleDirction flicker on
 * UICharacter, waits 3 s and fades UIBlack up to black. It then hides the title objects, fades
 * back down and deactivates the overlay.
 */
using UnityEngine;
using System.Collections;

public class UIIntroDirction : MonoBehaviour {

	public  GameObject      UITile                  = null;
	public  GameObject      UITitleMain             = null;
	public  GameObject      UIBlack                 = null;
	public  GameObject      UICharacter             = null;
    public  bool            TitleTouch              = false;

    public  bool            Titleflag               = false;
    public  float           Blackaplha              = 0.0f;

    public  float           TileDeal                = 0.0f;

    void	Start () 
	{
		UIBlack.GetComponent<UITexture>().alpha = Blackaplha;
    }
	
	void	Update () 
	{
	    TileDeal += Time.deltaTime;
        // Clamped at 2.5 so the timer stops growing once touch is allowed; TitleTouch never goes
        // back to false.
        if (TileDeal >= 2.5f)
        {
            TitleTouch = true;
            TileDeal   = 2.5f;
        }

    }
 
    public  void    OnButtonStart()
    {
        // Titleflag makes the sequence run only once, however many times the button is pressed.
        if (Titleflag == false) { 
            if (TitleTouch == true) { 
                Titleflag = true;
                StartCoroutine("TitleDirctionEffect");
            }
        }
    }

    IEnumerator	TitleDirctionEffect ()
    {	
         UICharacter.GetComponent<UITitleDirction>().enabled = true;

        yield return new WaitForSeconds(3.0f);
		for(int i=0; i<10; ++i)
		{
                // Steps the alpha through 0.0, 0.1 … 0.9 over about 1 s; full black is set after
                // the loop.
                Blackaplha = i / 10.0f;
                UIBlack.GetComponent<UITexture>().alpha = Blackaplha;
			yield return new WaitForSeconds(0.1f);
		}

        UITile.SetActive(false);	
        UITitleMain.SetActive(false);	
        UICharacter.SetActive(false);	
            
        UIBlack.GetComponent<UITexture>().alpha = 1.0f;	
        yield return new WaitForSeconds(0.1f);
            
        UIBlack.GetComponent<UITexture>().alpha = 1.0f;	

        for (int i = 0; i < 10; ++i)
		{
			// Steps 1.0 down to 0.1; the overlay is then deactivated instead of reaching 0.
			Blackaplha = 1.0f - i / 10.0f;
			UIBlack.GetComponent<UITexture>().alpha = Blackaplha;
			yield return new WaitForSeconds(0.1f);
		}
        UIBlack.SetActive(false);
    }
}
