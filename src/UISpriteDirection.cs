/*
 * Plays a flip-book animation on a UITexture. While SpriteActive is set, it shows the next texture
 * in TxSpriteArray each time time × SpriteSpeed adds up to 1. At the end it either loops or stops
 * on the last frame and deactivates the object. SpriteStart and SpriteStop reset the timer and
 * cursor.
 */
using UnityEngine;

public class UISpriteDirection : MonoBehaviour {
	
	public	bool				LoopType			= false;
	public	bool				SpriteActive		= false;
	
	public	Texture2D[]			TxSpriteArray;
	
	public	float				SpriteAniTime		= 0.0f;
	public	float				SpriteSpeed			= 1.0f;
	
	public	int					SpriteCursor		= 0;
	public	int					SpriteMaxCount		= 0;
	private	UITexture			myTextureUI			= null;
	
	
	
	// Use this for initialization
	void	Awake ()
	{
		myTextureUI		= this.gameObject.GetComponent<UITexture>();
		// Counted once, so later changes to the array are not seen.
		SpriteMaxCount	= TxSpriteArray.Length;
	}

    public void SpriteStart()
    {
        SpriteAniTime       = 0.0f;
        SpriteCursor        = 0;
        SpriteActive        = true;
    }

    public void SpriteStop()
    {
        SpriteAniTime       = 0.0f;
        SpriteCursor        = 0;
        SpriteActive        = false;
    }
	
	// Update is called once per frame
	public	void	Update ()
	{
		if(SpriteActive == true) 
		{
            // SpriteSpeed is in frames per second; at 10, a frame changes every 0.1 s. Any time
            // beyond 1 is dropped by the reset below.
            SpriteAniTime += Time.deltaTime * SpriteSpeed;
			
			if(SpriteAniTime >= 1.0f) 
			{
				SpriteCursor++;
				SpriteAniTime	= 0.0f;
				
				if(SpriteCursor >= SpriteMaxCount && LoopType == true) 
				{
					SpriteCursor = 0;
				}
				
				if(SpriteCursor >= SpriteMaxCount && LoopType == false) 
				{
					// Holds the last frame, then hides the object; the texture assignment below
					// still runs.
					SpriteCursor = SpriteMaxCount-1;
					
					SpriteActive = false;
					this.gameObject.SetActive(false);
				}
				
				// The texture changes only after the cursor moves, so after SpriteStart the first
				// frame this code shows is index 1.
				myTextureUI.mainTexture = TxSpriteArray[SpriteCursor];
				
			}
		}
	}
}
