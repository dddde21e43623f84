/*
 * Builds the one example scene that Program and the tests drive, and keeps each made object in a
 * field so callers can reach it. Load hands Build to Engine.LoadScene, which first destroys the
 * previous scene's objects and clears their coroutines. It then runs Build with waking held back
 * and afterwards refreshes every component in creation order. Objects made inactive stay asleep
 * until something shows them, so their Awake first runs on that SetActive(true).
 */
using System;
using UnityEngine;

/// <summary>
/// One scene of every script in src/, wired in code the way a scene file wires it: each object is
/// made and its inspector fields are set before Engine.LoadScene wakes them.
/// </summary>
public class Scene
{
	public	GameObject	Camera, Character;
	public	GameObject	Reward, BackLight, BackBoard, Button_Ok, EffectFX, BoxEffect, BlackBack, GetItemIcon, GetItemRuby;
	public	GameObject	Label_Name_Obj, Label_Item_Name, GetRubyIcon, Label_Ruby_Number, DrawShop, TenItemList;
	public	GameObject	Intro, UITile, UITitleMain, UIBlack, UICharacter;
	public	GameObject	Loading, LoadingFill, Menu, PopIn, Punch, Spinner, RubyCount, TokenCount, Sprite;
	/// <summary>
	/// The same array is handed to UIPunchDircetion.Temp, so these three entries are the objects it
	/// scales.
	/// </summary>
	public	GameObject[]	PunchItems	= new GameObject[3];
	/// <summary>
	/// A new pair is made for each Scene, so the tests compare by reference against the loaded
	/// scene's own logo textures.
	/// </summary>
	public	Texture2D	LogoOff		= new Texture2D { name = "logo_off" };
	public	Texture2D	LogoOn		= new Texture2D { name = "logo_on" };

	/// <summary>
	/// more runs inside the build, after Build, so any extra objects or settings it adds are also
	/// in place before anything wakes. By the time Load returns, Awake and OnEnable have already
	/// run for the active objects.
	/// </summary>
	public static Scene Load(Action more = null)
	{
		Scene scene = new Scene();
		Engine.LoadScene(() => { scene.Build(); more?.Invoke(); });
		return scene;
	}

	/// <summary>Runs frames of dt seconds for about the given time.</summary>
	public static void Run(float seconds, float dt = 0.1f)
	{
		// The frame count is Math.Round(seconds / dt). For example, Run(1.6) gives 16 frames and
		// Run(0.9) gives 9 despite float error. Anything under half a frame gives none.
		for (int i = 0; i < Math.Round(seconds / dt); i++) Engine.Frame(dt);
	}

	/// <summary>A touch at (x, 100) that moved dx pixels along x since the last frame.</summary>
	public static Touch Finger(TouchPhase phase, float x, float dx) =>
		new Touch { phase = phase, position = new Vector2(x, 100), deltaPosition = new Vector2(dx, 0) };

	/// <summary>
	/// During loading SetActive only records the flag, because Refresh returns early. An object
	/// made inactive is therefore skipped by the wake pass that follows.
	/// </summary>
	static GameObject Make(string name, bool active = true)
	{
		GameObject go = new GameObject(name);
		go.SetActive(active);
		return go;
	}

	static Texture2D[] Frames(string name, int count)
	{
		Texture2D[] frames = new Texture2D[count];
		// Frames("box", 8) names them box0 to box7, and the tests check these names.
		for (int i = 0; i < count; i++) frames[i] = new Texture2D { name = name + i };
		return frames;
	}

	/// <summary>
	/// Build order is creation order, and LoadScene wakes objects and their components in that
	/// order. Each part is made before the script whose fields point at it.
	/// </summary>
	void Build()
	{
		Character = Make("Character");
		Camera = Make("Main Camera");
		// Camera.main returns the first active object tagged MainCamera that has an enabled
		// Camera.
		Camera.tag = "MainCamera";
		// This is the position the CamReset test expects to get back, printed as (0, 0, -28.2).
		Camera.transform.position = new Vector3(0.0f, 0.0f, -28.2f);
		Camera.AddComponent<Camera>();
		Camera.AddComponent<TouchCameraControl>().charTarget = Character.transform;

		TenItemList = Make("TenItemList", false);
		DrawShop = Make("DrawShop");
		// System_DrawShop's Awake takes _instance whenever the old one is destroyed, since a
		// destroyed object compares equal to null. A reloaded scene's shop therefore takes over.
		DrawShop.AddComponent<System_DrawShop>().TenItemList = TenItemList;

		BackLight = Make("BackLight", false);
		BackBoard = Make("BackBoard", false);
		Button_Ok = Make("Button_Ok", false);
		EffectFX = Make("EffectFX", false);
		EffectFX.AddComponent<UITexture>();
		// FxEffect reads GetComponent<UITexture>() on each fade step, so the texture goes on the
		// same object.
		EffectFX.AddComponent<FxEffect>();
		BoxEffect = Make("BoxEffect", false);
		BoxEffect.AddComponent<UITexture>();
		UISpriteDirection box = BoxEffect.AddComponent<UISpriteDirection>();
		// Eight looping frames at 10 a second: the reward test expects a box texture showing 0.5 s
		// after a type 0 GetItem.
		box.TxSpriteArray = Frames("box", 8);
		box.SpriteSpeed = 10.0f;
		box.LoopType = true;
		BlackBack = Make("BlackBack", false);
		GetItemIcon = Make("GetItemIcon", false);
		GetItemIcon.AddComponent<UITexture>();
		GetItemRuby = Make("GetItemRuby", false);
		GetItemRuby.AddComponent<UITexture>();
		Label_Name_Obj = Make("Label_Name_Obj", false);
		Label_Item_Name = Make("Label_Item_Name", false);
		Label_Item_Name.AddComponent<UILabel>();
		GetRubyIcon = Make("GetRubyIcon", false);
		Label_Ruby_Number = Make("Label_Ruby_Number", false);
		Label_Ruby_Number.AddComponent<UILabel>();
		// Only the pop-up's root starts active. Every part is inactive until GetItem shows it.
		Reward = Make("UIGetItem");
		UIGetItemDirection reward = Reward.AddComponent<UIGetItemDirection>();
		reward.BackLight = BackLight;
		reward.BackBoard = BackBoard;
		reward.Button_Ok = Button_Ok;
		reward.EffectFX = EffectFX;
		reward.BoxEffect = BoxEffect;
		reward.BlackBack = BlackBack;
		reward.GetItemIcon = GetItemIcon;
		reward.GetItemRuby = GetItemRuby;
		reward.Label_Name_Obj = Label_Name_Obj;
		reward.Label_Item_Name = Label_Item_Name;
		reward.GetRubyIcon = GetRubyIcon;
		reward.Label_Ruby_Number = Label_Ruby_Number;

		UITile = Make("UITile");
		UITitleMain = Make("UITitleMain");
		UIBlack = Make("UIBlack");
		UIBlack.AddComponent<UITexture>();
		UICharacter = Make("UICharacter");
		UITitleDirction logo = UICharacter.AddComponent<UITitleDirction>();
		// It is disabled so no flicker runs at load. The title test expects a tap to enable it.
		logo.enabled = false;
		// The logo swaps textures on the UITexture of its own object.
		logo._myTexture = UICharacter.AddComponent<UITexture>();
		logo.OffState = LogoOff;
		logo.OnState = LogoOn;
		Intro = Make("Intro");
		UIIntroDirction intro = Intro.AddComponent<UIIntroDirction>();
		intro.UITile = UITile;
		intro.UITitleMain = UITitleMain;
		intro.UIBlack = UIBlack;
		intro.UICharacter = UICharacter;

		// The fill stays hidden until begin_Load, and it is hidden again once the bar is full.
		LoadingFill = Make("LoadingFill", false);
		Loading = Make("Loading");
		UILoadingDircetion loading = Loading.AddComponent<UILoadingDircetion>();
		loading.myFillObject = LoadingFill;
		loading.Mytexture = LoadingFill.AddComponent<UITexture>();

		Menu = Make("Menu");
		// Placed at x 100, yet the test reads x -1900 right after load. The LEFT panel is moved
		// 2000 out and slides back to here when opened.
		Menu.transform.position = new Vector3(100.0f, 50.0f, 0.0f);
		Menu.AddComponent<UIMenuDirection>()._UIPos = UIMenuDirection.UIPOSTION.LEFT;

		PopIn = Make("PopIn");
		PopIn.AddComponent<UIOpenDirction>();

		for (int i = 0; i < PunchItems.Length; i++) PunchItems[i] = Make("PunchItem" + i);
		Punch = Make("Punch");
		UIPunchDircetion punch = Punch.AddComponent<UIPunchDircetion>();
		punch.Temp = PunchItems;
		// The test expects the first entry to grow between 0.7 s and 0.8 s after load.
		punch.first_Dealy = 0.5f;

		Spinner = Make("Spinner");
		// Each frame adds 5 degrees of z, so three frames give 15.
		Spinner.AddComponent<UIRotateDirection>().Speed = 5.0f;

		RubyCount = Make("RubyCount");
		RubyCount.AddComponent<UIRubyCount>().myRubyLabel = RubyCount.AddComponent<UILabel>();
		TokenCount = Make("TokenCount");
		TokenCount.AddComponent<UITokenCount>().myTokenLabel = TokenCount.AddComponent<UILabel>();

		Sprite = Make("Sprite");
		Sprite.AddComponent<UITexture>();
		UISpriteDirection sprite = Sprite.AddComponent<UISpriteDirection>();
		sprite.TxSpriteArray = Frames("frame", 3);
		// LoopType is left as it is here, and Program sets it before each SpriteStart.
		sprite.SpriteSpeed = 10.0f;
	}
}
