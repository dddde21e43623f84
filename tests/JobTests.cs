/*
 * Checks each script's job on a freshly loaded scene by driving frames and asserting what ends up
 * on the objects. Scene.Load destroys the previous test's objects and clears their coroutines.
 * Static data such as System_GameData.This() lives on across tests, so each test sets any value it
 * reads. Pinch builds two-finger frames, and every frame count in these tests stands for a time,
 * 0.1 s per frame unless a test says otherwise.
 */
using UnityEngine;
using Xunit;
using static Scene;

// The stand-in engine is global, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>One test for each job the scripts do, each on a freshly loaded scene.</summary>
public class JobTests
{
	/// <summary>
	/// The first finger rests at x 0. The second ends at x gap after moving closer px along x this
	/// frame, so the previous gap was gap - closer. For example, Pinch(100, -20) means the fingers
	/// came 20 px together.
	/// </summary>
	internal static void Pinch(float gap, float closer) => Engine.Frame(0.1f,
		Finger(TouchPhase.Moved, 0, 0), Finger(TouchPhase.Moved, gap, closer));

	[Fact]
	public void OneFingerPansTheCameraAgainstTheFinger()
	{
		Scene s = Scene.Load();
		Engine.Frame(0.1f, Finger(TouchPhase.Began, 100, 0));
		Engine.Frame(0.1f, Finger(TouchPhase.Moved, 110, 10));
		Engine.Frame(0.1f, Finger(TouchPhase.Moved, 120, 10));
		Vector3 p = s.Camera.transform.position;
		// Two 10 px moves give x -0.1: the camera moves 0.005 per pixel, against the finger.
		Assert.Equal(-0.1f, p.x, 4);
		// Touch deltas run only along x, so y stays put.
		Assert.Equal(0.0f, p.y, 4);
		// A pinch whose first finger lifts: the other pans on from where it is, with no jump.
		Engine.Frame(0.1f, Finger(TouchPhase.Ended, 600, 0), Finger(TouchPhase.Moved, 400, 0));
		Engine.Frame(0.1f, Finger(TouchPhase.Moved, 410, 10));
		Engine.Frame(0.1f, Finger(TouchPhase.Moved, 420, 10));
		// Two more 10 px moves add exactly another -0.1, so the frame where one finger lifted
		// moved nothing.
		Assert.Equal(-0.2f, s.Camera.transform.position.x, 4);
	}

	[Fact]
	public void TwoFingersPinchTheOrthographicSize()
	{
		Scene s = Scene.Load();
		Camera camera = s.Camera.GetComponent<Camera>();
		Pinch(100, -20);
		// 20 px closer adds 0.1 to the size, 0.005 a pixel, giving 6.1.
		Assert.Equal(6.1f, camera.orthographicSize, 4);
		Pinch(100, 40);
		// 40 px apart takes off 0.2, giving 5.9.
		Assert.Equal(5.9f, camera.orthographicSize, 4);
		Pinch(2100, 2000);
		// 2000 px apart would take off 10, so the size is clamped at 1.
		Assert.Equal(1.0f, camera.orthographicSize);
		Pinch(100, -5000);
		// 5000 px closer would add 25, so the size is clamped at 20.
		Assert.Equal(20.0f, camera.orthographicSize);
	}

	[Fact]
	public void CamResetRestoresSizeAndPosition()
	{
		Scene s = Scene.Load();
		Engine.Frame(0.1f, Finger(TouchPhase.Began, 100, 0));
		Engine.Frame(0.1f, Finger(TouchPhase.Moved, 150, 50));
		Engine.Frame(0.1f, Finger(TouchPhase.Moved, 200, 50));
		Pinch(100, -20);
		TouchCameraControl.Instance.CamReset();
		// The test expects a 100 px pan plus a pinch to be fully undone: size 6 and the position
		// Build set.
		Assert.Equal(6.0f, s.Camera.GetComponent<Camera>().orthographicSize);
		Assert.Equal("(0, 0, -28.2)", s.Camera.transform.position.ToString());
	}

	/// <summary>
	/// The numbers after mtype give the frame each part is first seen: board, OK button, icon,
	/// light. Type 0 waits 1.8 s, while types 1 and 2 show the board at once in different orders.
	/// </summary>
	[Theory]
	[InlineData(0, 18, 19, 20, 21)]
	[InlineData(1, 0, 3, 1, 2)]
	[InlineData(2, 0, 1, 2, 3)]
	public void ItemRewardFlashesAndShowsItsPartsInOrder(int mtype, int board, int ok, int icon, int light)
	{
		Scene s = Scene.Load();
		UIGetItemDirection.Instance.GetItem(new TN_Item { _item_icon_path = "item/sword", _item_name = "Sword" }, mtype);
		Assert.True(s.EffectFX.activeSelf);
		Assert.Equal(1.0f, s.EffectFX.GetComponent<UITexture>().alpha);
		Assert.Equal("sword", s.GetItemIcon.GetComponent<UITexture>().mainTexture.name);
		Assert.Equal("Sword", s.Label_Item_Name.GetComponent<UILabel>().text);
		Assert.Equal(mtype == 0, s.BoxEffect.activeSelf);

		GameObject[] parts = { s.BackBoard, s.Button_Ok, s.GetItemIcon, s.BackLight };
		// -1 means the part has not been seen yet.
		int[] shown = { -1, -1, -1, -1 };
		float swing = 0.0f;
		for (int frame = 0; frame <= 40; frame++)
		{
			// Frame 0 checks the state straight after GetItem, before any frame runs.
			if (frame > 0) Engine.Frame(0.1f);
			for (int i = 0; i < parts.Length; i++)
				if (shown[i] < 0 && parts[i].activeSelf) shown[i] = frame;
			// The largest distance from scale 1 shows the board was punched, even though it ends
			// at exactly 1.
			swing = System.Math.Max(swing, System.Math.Abs(s.BackBoard.transform.localScale.x - 1.0f));
			// Frame 5 is 0.5 s in, while the box effect should still be cycling its box textures.
			if (frame == 5 && mtype == 0) Assert.StartsWith("box", s.BoxEffect.GetComponent<UITexture>().mainTexture.name);
		}
		Assert.Equal(new[] { board, ok, icon, light }, shown);
		Assert.True(swing > 0.01f);
		Assert.Equal(1.0f, s.BackBoard.transform.localScale.x);
		// By 4.0 s the box effect and the flash must both have hidden themselves.
		Assert.False(s.BoxEffect.activeSelf);
		Assert.False(s.EffectFX.activeSelf);
		Assert.True(s.Label_Name_Obj.activeSelf);
		Assert.False(s.GetItemRuby.activeSelf);
	}

	[Fact]
	public void RubyRewardShowsRubyArtAndAmount()
	{
		Scene s = Scene.Load();
		// An empty item is enough: the ruby art and the amount of 10000 do not come from it.
		UIGetItemDirection.Instance.GetItem(new TN_Item(), 21);
		Assert.True(s.BackBoard.activeSelf);
		Assert.False(s.BoxEffect.activeSelf);
		Assert.Equal("get_ruby01", s.GetItemRuby.GetComponent<UITexture>().mainTexture.name);
		Assert.Equal("10000", s.Label_Ruby_Number.GetComponent<UILabel>().text);
		// The ruby art and ruby icon are expected to show within 0.5 s.
		Scene.Run(0.5f);
		Assert.True(s.GetItemRuby.activeSelf);
		Assert.True(s.GetRubyIcon.activeSelf);
		Assert.False(s.GetItemIcon.activeSelf);
	}

	[Fact]
	public void ClosingTypeTwoReopensTheTenItemListUntilEndCountinueItem()
	{
		Scene s = Scene.Load();
		UIGetItemDirection reward = UIGetItemDirection.Instance;
		reward.GetItem(new TN_Item { _item_icon_path = "item/sword" }, 2);
		Scene.Run(1.0f);
		reward.CloseGetItem();
		// A close after 1.0 s must hide every part, including BlackBack.
		foreach (GameObject part in new[] { s.BackBoard, s.Button_Ok, s.GetItemIcon, s.BlackBack, s.BackLight, s.Label_Name_Obj })
			Assert.False(part.activeSelf);
		Assert.True(s.TenItemList.activeSelf);
		// The list is hidden by hand so the next close shows whether it reopens it.
		s.TenItemList.SetActive(false);
		reward.CloseGetItem();
		Assert.True(s.TenItemList.activeSelf);
		s.TenItemList.SetActive(false);
		reward.EndCountinueItem();
		// After EndCountinueItem, closing must leave the list hidden.
		reward.CloseGetItem();
		Assert.False(s.TenItemList.activeSelf);
	}

	[Fact]
	public void TitleTapFadesToBlackRemovesTheTitleAndFadesBack()
	{
		Scene s = Scene.Load();
		// Three seconds is past the time before which a tap is ignored.
		Scene.Run(3.0f);
		s.Intro.GetComponent<UIIntroDirction>().OnButtonStart();
		Assert.True(s.UICharacter.GetComponent<UITitleDirction>().enabled);
		float darkest = 0.0f;
		// 60 frames cover 6 s: the fade to black, the removal, and the fade back.
		for (int i = 0; i < 60; i++)
		{
			Engine.Frame(0.1f);
			darkest = System.Math.Max(darkest, s.UIBlack.GetComponent<UITexture>().alpha);
		}
		Assert.Equal(1.0f, darkest);
		Assert.False(s.UITile.activeSelf);
		Assert.False(s.UITitleMain.activeSelf);
		Assert.False(s.UICharacter.activeSelf);
		Assert.False(s.UIBlack.activeSelf);
	}

	[Fact]
	public void LogoFlickersHoldsOnStateAndStopsWhenDisabled()
	{
		Scene s = Scene.Load();
		UITitleDirction logo = s.UICharacter.GetComponent<UITitleDirction>();
		// Enabling the logo directly, without a title tap, starts it in its off state.
		logo.enabled = true;
		Assert.Same(s.LogoOff, logo._myTexture.mainTexture);
		int changes = 0, offWhileHeld = 0, offAfterHold = 0;
		Texture2D last = logo._myTexture.mainTexture;
		// 234 frames of 0.05 s cover 11.7 s. Frames 40 to 229, from 2.0 s to 11.45 s, must stay
		// on. From 11.5 s on, off must appear again.
		for (int frame = 1; frame <= 234; frame++)
		{
			Engine.Frame(0.05f);
			Texture2D now = logo._myTexture.mainTexture;
			if (now != last) changes++;
			last = now;
			if (frame >= 40 && frame < 230 && now == s.LogoOff) offWhileHeld++;
			if (frame >= 230 && now == s.LogoOff) offAfterHold++;
		}
		Assert.True(changes >= 12);
		Assert.Equal(0, offWhileHeld);
		Assert.True(offAfterHold > 0);
		logo.enabled = false;
		Texture2D stopped = logo._myTexture.mainTexture;
		// Once disabled, the logo must keep the same texture for 15 s.
		for (int frame = 0; frame < 300; frame++)
		{
			Engine.Frame(0.05f);
			Assert.Same(stopped, logo._myTexture.mainTexture);
		}
	}

	[Fact]
	public void LoadingBarFillsInTenStepsThenHides()
	{
		Scene s = Scene.Load();
		UITexture fill = s.LoadingFill.GetComponent<UITexture>();
		UILoadingDircetion.Instance.begin_Load();
		Assert.True(s.LoadingFill.activeSelf);
		// Read before any frame: the first tenth is already filled.
		Assert.Equal(0.1f, fill.fillAmount, 4);
		Scene.Run(0.9f);
		// Nine more 0.1 s steps reach full, and the bar is still shown.
		Assert.Equal(1.0f, fill.fillAmount, 4);
		Assert.True(s.LoadingFill.activeSelf);
		Scene.Run(0.1f);
		Assert.False(s.LoadingFill.activeSelf);
	}

	[Fact]
	public void PanelSlidesInAfterTheWaitAndCloseSnapsItOut()
	{
		Scene s = Scene.Load();
		UIMenuDirection menu = s.Menu.GetComponent<UIMenuDirection>();
		// Build placed the panel at x 100, but waking moves it 2000 to the left.
		Assert.Equal("(-1900, 50, 0)", s.Menu.transform.position.ToString());
		menu.UIOpen(0.5f);
		Scene.Run(0.5f);
		// Through the 0.5 s wait the panel has not moved.
		Assert.Equal(-1900.0f, s.Menu.transform.position.x);
		Scene.Run(0.2f);
		Assert.InRange(s.Menu.transform.position.x, -1800.0f, 0.0f);
		Scene.Run(0.3f);
		// One second after UIOpen the panel rests exactly at 100.
		Assert.Equal(100.0f, s.Menu.transform.position.x);
		menu.UIOpen(0.0f);
		Scene.Run(0.3f);
		menu.UIClose();
		Scene.Run(1.0f);
		Assert.Equal(-1900.0f, s.Menu.transform.position.x);
		menu.UIOpen(0.5f);
		Scene.Run(0.2f);
		// A close during the wait must also leave the panel out at -1900.
		menu.UIClose();
		Scene.Run(1.0f);
		Assert.Equal(-1900.0f, s.Menu.transform.position.x);
	}

	[Fact]
	public void PopInOvershootsToOneAndDisableSnapsToZero()
	{
		Scene s = Scene.Load();
		// Before any frame, the pop-in has already dropped to scale 0.
		Assert.Equal(0.0f, s.PopIn.transform.localScale.x);
		float largest = 0.0f;
		// 25 frames of 0.02 s cover 0.5 s. The overshoot must peak between 1.15 and 1.2 and then
		// settle at exactly 1.
		for (int i = 0; i < 25; i++)
		{
			Engine.Frame(0.02f);
			largest = System.Math.Max(largest, s.PopIn.transform.localScale.x);
		}
		Assert.InRange(largest, 1.15f, 1.2f);
		Assert.Equal(1.0f, s.PopIn.transform.localScale.x);
		s.PopIn.SetActive(false);
		Assert.Equal(0.0f, s.PopIn.transform.localScale.x);
		Assert.False(s.PopIn.activeSelf);
		// Under a panel that is hidden and shown again, it stays active and pops in once more.
		GameObject panel = new GameObject("Panel");
		// The parent is set while the panel is active, and only under an active parent does
		// setting it need no wake.
		s.PopIn.transform.parent = panel.transform;
		s.PopIn.SetActive(true);
		Scene.Run(0.5f);
		panel.SetActive(false);
		// Hiding the parent alone disables PopIn through its hierarchy and snaps the scale to 0.
		Assert.Equal(0.0f, s.PopIn.transform.localScale.x);
		panel.SetActive(true);
		// PopIn's own flag stays on, and it pops in again within 0.5 s.
		Assert.True(s.PopIn.activeSelf);
		Scene.Run(0.5f);
		Assert.Equal(1.0f, s.PopIn.transform.localScale.x);
	}

	[Fact]
	public void PunchEntriesPopInOneByOneAfterTheDelay()
	{
		Scene s = Scene.Load();
		int[] grew = { 0, 0, 0 };
		// 40 frames of 0.05 s, 2 s in all.
		for (int frame = 1; frame <= 40; frame++)
		{
			Engine.Frame(0.05f);
			for (int i = 0; i < 3; i++)
				if (grew[i] == 0 && s.PunchItems[i].transform.localScale.x > 0.01f) grew[i] = frame;
		}
		// Frames 14 to 16 are 0.7 s to 0.8 s. Each next entry follows 2 frames, 0.1 s, later.
		Assert.InRange(grew[0], 14, 16);
		Assert.Equal(grew[0] + 2, grew[1]);
		Assert.Equal(grew[1] + 2, grew[2]);
		foreach (GameObject item in s.PunchItems) Assert.Equal(1.0f, item.transform.localScale.x);
	}

	[Fact]
	public void SpinnerTurnsSpeedDegreesEachFrame()
	{
		Scene s = Scene.Load();
		Scene.Run(0.3f);
		Assert.Equal(15.0f, s.Spinner.transform.eulerAngles.z);
	}

	[Fact]
	public void RubyCounterShowsRubiesWithCommas()
	{
		Scene s = Scene.Load();
		// This is the shared game data, which outlives the scene, so this value stays set for any
		// later test.
		System_GameData.This()._ruby = 1234567;
		Engine.Frame(0.1f);
		Assert.Equal("1,234,567", s.RubyCount.GetComponent<UILabel>().text);
	}

	[Fact]
	public void TokenCounterShowsTokensWithCommas()
	{
		Scene s = Scene.Load();
		System_GameData.This()._token = 2500;
		Engine.Frame(0.1f);
		Assert.Equal("2,500", s.TokenCount.GetComponent<UILabel>().text);
	}

	[Fact]
	public void LoopingSpriteWrapsAndStops()
	{
		Scene s = Scene.Load();
		UISpriteDirection sprite = s.Sprite.GetComponent<UISpriteDirection>();
		sprite.LoopType = true;
		sprite.SpriteStart();
		string seen = "";
		for (int i = 0; i < 4; i++)
		{
			Engine.Frame(0.1f);
			seen += s.Sprite.GetComponent<UITexture>().mainTexture.name + " ";
		}
		// Three frames at 10 a second change one texture per 0.1 s frame and wrap from frame2 to
		// frame0.
		Assert.Equal("frame1 frame2 frame0 frame1 ", seen);
		sprite.SpriteStop();
		Scene.Run(0.5f);
		// SpriteStop freezes the last texture shown and leaves the object active.
		Assert.Equal("frame1", s.Sprite.GetComponent<UITexture>().mainTexture.name);
		Assert.True(s.Sprite.activeSelf);
	}
}
