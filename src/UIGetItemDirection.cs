/*
 * Plays the reward popup shown when an item or rubies are received. GetItem picks art and label
 * text from mtype, fires a white flash on EffectFX and starts one of three coroutines. Each
 * coroutine switches on the backdrop, board, OK button, icon and back light in turn, with short
 * waits and iTween punch-scale bounces. The coroutines read the type field set by GetItem,
 * treating values below 20 as an item and the rest as rubies. CloseGetItem stops every sequence
 * and hides the popup; while ContinueUIShow is set, it also asks System_DrawShop for its ten-item
 * view.
 */
using UnityEngine;
using System.Collections;

public class UIGetItemDirection : MonoBehaviour {

    /// <summary>
    /// Set by the first instance to wake; later copies destroy their GameObject.
    /// </summary>
    private static UIGetItemDirection _instance = null;

    public  GameObject  BackLight			= null;
	public	GameObject	BackBoard			= null;
	public	GameObject	Button_Ok			= null;
	public	GameObject	EffectFX			= null;
	public	GameObject	BoxEffect			= null;
	
	public	GameObject	BlackBack			= null;
	public	GameObject	GetItemIcon			= null;
	public	GameObject	GetItemRuby			= null;
	public	GameObject	Label_Name_Obj		= null;
	public	GameObject	Label_Item_Name		= null;
	public	GameObject	GetRubyIcon			= null;
	public	GameObject	Label_Ruby_Number	= null;
	
	/// <summary>
	/// The last mtype given to GetItem; the coroutines branch on type &lt; 20 to show the item icon
	/// or the ruby art.
	/// </summary>
	public	int			type	    		= 0;
	/// <summary>
	/// Set to 1 only by mtype 2 and cleared only by EndCountinueItem, so it outlasts any number of
	/// closes.
	/// </summary>
	public int			ContinueUIShow		= 0;

    public static UIGetItemDirection Instance
    {
        
        get
        {
            // Logs an error but still returns null when no instance has woken.
            if (_instance == null)
            {
                Debug.LogError("UIGetItemDirection == null");
            }
            return _instance;
        }
    }

    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
        else if (_instance != this)
        {
            Destroy(gameObject);
        }
    }

	/// <summary>
	/// mtype 0, 1 and 2 read the item's icon path and name. The ruby types never read item and show
	/// fixed art and amounts. Any other mtype only records type and starts nothing.
	/// </summary>
	public	void	GetItem(TN_Item item, int mtype)
	{

		// Stored before any coroutine starts, because the coroutines read it; it is stored even
		// for an mtype that no branch handles.
		type    = mtype;
		
		// mtype 0 runs sequence 1, which for item types first plays the BoxEffect sprite for 1.8
		// s.
		if (mtype == 0) 
		{
			EffectFX.GetComponent<FxEffect>().whiteEffectStart();
			// Resources.Load returns null for a missing path, which leaves the icon without a
			// texture.
			GetItemIcon  .GetComponent<UITexture>().mainTexture = (Texture2D) Resources.Load ( item._item_icon_path );
            // Started by name so that CloseGetItem can stop it with the same string.
            StartCoroutine("GetItemDirction_Type_01");
            GetRubyIcon .SetActive(false);
            Label_Item_Name.GetComponent<UILabel>().text = item._item_name;
		}

		// mtype 1 runs sequence 2, which has no box effect and shows the OK button last.
		if (mtype == 1) 
		{
			EffectFX.GetComponent<FxEffect>().whiteEffectStart();
			GetItemIcon  .GetComponent<UITexture>().mainTexture = (Texture2D) Resources.Load ( item._item_icon_path );
            StartCoroutine("GetItemDirction_Type_02");
            GetRubyIcon .SetActive(false);
            Label_Item_Name.GetComponent<UILabel>().text = item._item_name;
		}

		// mtype 2 runs sequence 3 and sets ContinueUIShow, so closing the popup opens the draw
		// shop's ten-item view.
		if (mtype == 2) 
		{
			EffectFX.GetComponent<FxEffect>().whiteEffectStart();
			GetItemIcon  .GetComponent<UITexture>().mainTexture = (Texture2D) Resources.Load ( item._item_icon_path );
            StartCoroutine("GetItemDirction_Type_03");
            GetRubyIcon .SetActive(false);
            Label_Item_Name.GetComponent<UILabel>().text = item._item_name;
			ContinueUIShow = 1;
		}
		
		// The ruby types (21–23, 31–33, 41–44) never touch item, so a null item is fine here. Each
		// loads one of three ruby textures and writes a fixed amount. With type ≥ 20, sequence 1
		// skips the box effect and shows GetItemRuby in place of GetItemIcon.
		if (mtype == 21) 
		{
			EffectFX.GetComponent<FxEffect>().whiteEffectStart();
            GetItemRuby.GetComponent<UITexture>().mainTexture = (Texture2D)Resources.Load("window/get_ruby01");
            StartCoroutine("GetItemDirction_Type_01");
            GetRubyIcon .SetActive(true);
            Label_Ruby_Number.GetComponent<UILabel>().text = "10000";
		}
		if (mtype == 22) 
		{
			EffectFX.GetComponent<FxEffect>().whiteEffectStart();
            GetItemRuby.GetComponent<UITexture>().mainTexture = (Texture2D)Resources.Load("window/get_ruby02");
            StartCoroutine("GetItemDirction_Type_01");
            GetRubyIcon .SetActive(true);
            Label_Ruby_Number.SetActive(true);
			Label_Ruby_Number.GetComponent<UILabel>().text = "80000"; 
		}
		if (mtype == 23) 
		{
            
			EffectFX.GetComponent<FxEffect>().whiteEffectStart();
            GetItemRuby.GetComponent<UITexture>().mainTexture = (Texture2D)Resources.Load("window/get_ruby03");
            StartCoroutine("GetItemDirction_Type_01");
            GetRubyIcon .SetActive(true);
            Label_Ruby_Number.SetActive(true);
			Label_Ruby_Number.GetComponent<UILabel>().text = "450000";
		}

		if (mtype == 31) 
		{
			EffectFX.GetComponent<FxEffect>().whiteEffectStart();
            GetItemRuby.GetComponent<UITexture>().mainTexture = (Texture2D)Resources.Load("window/get_ruby01");
            StartCoroutine("GetItemDirction_Type_01");
            GetRubyIcon .SetActive(true);
			Label_Ruby_Number.SetActive(true);
			Label_Ruby_Number.GetComponent<UILabel>().text = "10000";
		}
		if (mtype == 32) 
		{
			EffectFX.GetComponent<FxEffect>().whiteEffectStart();
            GetItemRuby.GetComponent<UITexture>().mainTexture = (Texture2D)Resources.Load("window/get_ruby02");
            StartCoroutine("GetItemDirction_Type_01");
            GetRubyIcon .SetActive(true);
			Label_Ruby_Number.SetActive(true);
			Label_Ruby_Number.GetComponent<UILabel>().text = "80000";
		}
		if (mtype == 33) 
		{
			EffectFX.GetComponent<FxEffect>().whiteEffectStart();
            GetItemRuby.GetComponent<UITexture>().mainTexture = (Texture2D)Resources.Load("window/get_ruby03");
            StartCoroutine("GetItemDirction_Type_01");
            GetRubyIcon.SetActive(true);
			Label_Ruby_Number.SetActive(true);
			Label_Ruby_Number.GetComponent<UILabel>().text = "450000";
		}
		
		// Types 41–44 show smaller amounts; 43 and 44 share the get_ruby03 art and differ only in
		// the number.
		if (mtype == 41) 
		{
			EffectFX.GetComponent<FxEffect>().whiteEffectStart();

            GetItemRuby.GetComponent<UITexture>().mainTexture = (Texture2D)Resources.Load("window/get_ruby01");
            StartCoroutine("GetItemDirction_Type_01");
            GetRubyIcon.SetActive(true);
			Label_Ruby_Number.SetActive(true);
			Label_Ruby_Number.GetComponent<UILabel>().text = "50";
		}
		if (mtype == 42) 
		{
			EffectFX.GetComponent<FxEffect>().whiteEffectStart();

            GetItemRuby.GetComponent<UITexture>().mainTexture = (Texture2D)Resources.Load("window/get_ruby02");
            StartCoroutine("GetItemDirction_Type_01");
            GetRubyIcon.SetActive(true);
			Label_Ruby_Number.SetActive(true);
			Label_Ruby_Number.GetComponent<UILabel>().text = "300";
		}
		if (mtype == 43) 
		{
			EffectFX.GetComponent<FxEffect>().whiteEffectStart();

            GetItemRuby.GetComponent<UITexture>().mainTexture = (Texture2D)Resources.Load("window/get_ruby03");
            StartCoroutine("GetItemDirction_Type_01");
            GetRubyIcon.SetActive(true);
			Label_Ruby_Number.SetActive(true);
			Label_Ruby_Number.GetComponent<UILabel>().text = "1000";
		}	

		if (mtype == 44) 
		{
			EffectFX.GetComponent<FxEffect>().whiteEffectStart();

            GetItemRuby.GetComponent<UITexture>().mainTexture = (Texture2D)Resources.Load("window/get_ruby03");
            StartCoroutine("GetItemDirction_Type_01");
            GetRubyIcon.SetActive(true);
			Label_Ruby_Number.SetActive(true);
			Label_Ruby_Number.GetComponent<UILabel>().text = "3800";
		}		
		
		
	}

	
	/// <summary>
	/// Same ruby popup as types 31–33, but the caller supplies the amount text, which is shown as
	/// given. Any other mtype only records type and starts nothing.
	/// </summary>
	public	void	GetItem(string amount, int mtype)
	{
		
		type    = mtype;

		if (mtype == 31) 
		{
			EffectFX.GetComponent<FxEffect>().whiteEffectStart();

            GetItemRuby.GetComponent<UITexture>().mainTexture = (Texture2D)Resources.Load("window/get_ruby01");
            StartCoroutine("GetItemDirction_Type_01");
            GetRubyIcon.SetActive(true);
            // The name row is hidden so that only the ruby count shows.
            Label_Name_Obj.SetActive(false);
			Label_Ruby_Number.SetActive(true);
			Label_Ruby_Number.GetComponent<UILabel>().text = amount;

		}
		if (mtype == 32) 
		{
			EffectFX.GetComponent<FxEffect>().whiteEffectStart();

            GetItemRuby.GetComponent<UITexture>().mainTexture = (Texture2D)Resources.Load("window/get_ruby02");
            StartCoroutine("GetItemDirction_Type_01");
            GetRubyIcon.SetActive(true);
            Label_Name_Obj.SetActive(false);
			Label_Ruby_Number.SetActive(true);
			Label_Ruby_Number.GetComponent<UILabel>().text = amount;

		}
		if (mtype == 33) 
		{
			EffectFX.GetComponent<FxEffect>().whiteEffectStart();

            GetItemRuby.GetComponent<UITexture>().mainTexture = (Texture2D)Resources.Load("window/get_ruby03");
            StartCoroutine("GetItemDirction_Type_01");
            GetRubyIcon.SetActive(true);
            Label_Name_Obj.SetActive(false);
			Label_Ruby_Number.SetActive(true);
			Label_Ruby_Number.GetComponent<UILabel>().text = amount;

		}
		

		
	}

	/// <summary>
	/// For item types the timing runs: box effect for 1.8 s, board, then button, icon and back
	/// light, each after a 0.1 s wait, about 2.2 s in all. Ruby types skip the box effect, about
	/// 0.4 s in all.
	/// </summary>
	IEnumerator	GetItemDirction_Type_01 ()
	{
		BlackBack.SetActive(true);

		// Deactivated after the wait whether or not the sprite animation has already hidden it.
		if (type < 20) {
			BoxEffect.SetActive(true);
            BoxEffect.GetComponent<UISpriteDirection>().SpriteStart();
			yield return new WaitForSeconds(1.8f);
			BoxEffect.SetActive(false);
		}

		BackBoard.SetActive(true);
		yield return new WaitForSeconds(0.1f);
		// Punches the scale by 0.1 on each axis over 1 s and returns to the current size.
		iTween.PunchScale (BackBoard, new Vector3(0.1f, 0.1f, 0.1f), 1.0f);

		Button_Ok.SetActive(true);
		yield return new WaitForSeconds(0.1f);
		iTween.PunchScale (Button_Ok, new Vector3(.1f, 0.1f, 0.1f), 1.0f);

		if (type < 20) {
			Label_Name_Obj.SetActive(true);
			Label_Item_Name.SetActive(true);
			GetItemRuby.SetActive(false);
			GetRubyIcon.SetActive(false);
			GetItemIcon.SetActive(true);
		} else {
			GetItemRuby.SetActive(true);
			GetRubyIcon.SetActive(true);
			GetItemIcon.SetActive(false);
		}
		
		yield return new WaitForSeconds(0.1f);
		// Both icons are punched, but only the one activated just above is visible.
		iTween.PunchScale (GetItemIcon, new Vector3(.1f, 0.1f, 0.1f), 1.0f);
		iTween.PunchScale (GetItemRuby, new Vector3(.1f, 0.1f, 0.1f), 1.0f);

		BackLight.SetActive(true);
		yield return new WaitForSeconds(0.1f);
		iTween.PunchScale (BackLight, new Vector3(.1f, 0.1f, 0.1f), 1.0f);
		
	}

	
	/// <summary>
	/// Shows the board first, then the icon and back light, and the OK button last with no wait
	/// before it.
	/// </summary>
	IEnumerator	GetItemDirction_Type_02 ()
	{
		BlackBack.SetActive(true);
		BackBoard.SetActive(true);
		yield return new WaitForSeconds(0.1f);
		iTween.PunchScale (BackBoard, new Vector3(0.1f, 0.1f, 0.1f), 1.0f);

		if (type < 20) {
			Label_Name_Obj.SetActive(true);
			Label_Item_Name.SetActive(true);
			GetItemRuby.SetActive(false);
			GetRubyIcon.SetActive(false);
			GetItemIcon.SetActive(true);
		} else {
			GetItemRuby.SetActive(true);
			GetRubyIcon.SetActive(true);
			GetItemIcon.SetActive(false);
		}


		yield return new WaitForSeconds(0.1f);
		iTween.PunchScale (GetItemIcon, new Vector3(.1f, 0.1f, 0.1f), 1.0f);
		iTween.PunchScale (GetItemRuby, new Vector3(.1f, 0.1f, 0.1f), 1.0f);

		BackLight.SetActive(true);
		yield return new WaitForSeconds(0.1f);
		iTween.PunchScale (BackLight, new Vector3(.1f, 0.1f, 0.1f), 1.0f);

		Button_Ok.SetActive(true);
		iTween.PunchScale (Button_Ok, new Vector3(.1f, 0.1f, 0.1f), 1.0f);
	}

	/// <summary>
	/// Same order as sequence 1 (board, button, icon, light), without the box effect.
	/// </summary>
	IEnumerator	GetItemDirction_Type_03 ()
	{
		BlackBack.SetActive(true);
		BackBoard.SetActive(true);
		yield return new WaitForSeconds(0.1f);
		iTween.PunchScale (BackBoard, new Vector3(0.1f, 0.1f, 0.1f), 1.0f);
		
		Button_Ok.SetActive(true);
		yield return new WaitForSeconds(0.1f);
		iTween.PunchScale (Button_Ok, new Vector3(.1f, 0.1f, 0.1f), 1.0f);


		if (type < 20) {
			Label_Name_Obj.SetActive(true);
			Label_Item_Name.SetActive(true);
			GetItemRuby.SetActive(false);
			GetRubyIcon.SetActive(false);
			GetItemIcon.SetActive(true);
		} else {
			GetItemRuby.SetActive(true);
			GetRubyIcon.SetActive(true);
			GetItemIcon.SetActive(false);
		}







		yield return new WaitForSeconds(0.1f);
		iTween.PunchScale (GetItemIcon, new Vector3(.1f, 0.1f, 0.1f), 1.0f);
		iTween.PunchScale (GetItemRuby, new Vector3(.1f, 0.1f, 0.1f), 1.0f);

		BackLight.SetActive(true);
		yield return new WaitForSeconds(0.1f);
		iTween.PunchScale (BackLight, new Vector3(.1f, 0.1f, 0.1f), 1.0f);
		
	}
	

	
	public	void	CloseGetItem ()
	{
		// The names match the StartCoroutine strings; a sequence stopped midway leaves nothing
		// half-shown, because everything is hidden below.
		StopCoroutine("GetItemDirction_Type_01");
		StopCoroutine("GetItemDirction_Type_02");
		StopCoroutine("GetItemDirction_Type_03");
		BackBoard.SetActive(false);
		Button_Ok.SetActive(false);
		GetItemIcon.SetActive(false);
		BlackBack.SetActive(false);
		Label_Name_Obj.SetActive(false);
		Label_Item_Name.SetActive(false);
		GetRubyIcon.SetActive(false);
		GetItemRuby.SetActive(false);
		
		// ContinueUIShow is not reset here, so every close calls ShowTenItem until
		// EndCountinueItem runs.
		if (ContinueUIShow > 0) {
			System_DrawShop.Instance.ShowTenItem();
		}
		
		BackLight.SetActive(false);
	}

	public	void	EndCountinueItem ()
	{
		ContinueUIShow = 0;
	}

}
