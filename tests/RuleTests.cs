/*
 * Tests that load a fresh scene, drive it by simulated seconds or by single frames with given
 * touches, and then assert which objects are active and what labels, textures and fields read.
 * Scene.Load runs at the start of each test, so every test begins from its own scene. The static
 * UICamera.isOverUI flag and Console.Error are changed inside try blocks and restored in finally,
 * so later tests see their usual values even when an assertion throws.
 */
using System.IO;
using UnityEngine;
using Xunit;
using static Scene;

/// <summary>The rules, branches and error paths that the jobs rest on.</summary>
public class RuleTests
{
	[Fact]
	public void TitleIgnoresTapsBeforeTwoAndAHalfSecondsAndRepeatTaps()
	{
		Scene s = Scene.Load();
		UIIntroDirction intro = s.Intro.GetComponent<UIIntroDirction>();
		// The first tap comes 1.0 seconds in and the second 2.6 seconds in (1.0 + 1.6), so only
		// the second crosses the 2.5 second line.
		Scene.Run(1.0f);
		intro.OnButtonStart();
		Scene.Run(1.6f);
		Assert.False(intro.Titleflag);
		Assert.False(s.UICharacter.GetComponent<UITitleDirction>().enabled);
		// Before this call Titleflag is still false, so this tap is the first one accepted.
		intro.OnButtonStart();
		Assert.True(intro.Titleflag);
		Scene.Run(2.0f);
		// A tap after Titleflag is already set must change nothing; the black overlay still ends
		// inactive at alpha 0.1.
		intro.OnButtonStart();
		Scene.Run(3.5f);
		Assert.False(s.UIBlack.activeSelf);
		Assert.Equal(0.1f, s.UIBlack.GetComponent<UITexture>().alpha, 4);
	}

	[Fact]
	public void CameraIgnoresThreeTouchesAndTouchesOverNGUI()
	{
		Scene s = Scene.Load();
		Camera camera = s.Camera.GetComponent<Camera>();
		Touch a = Finger(TouchPhase.Moved, 100, 10), b = Finger(TouchPhase.Moved, 200, -30);
		// Three moving fingers in one frame leave orthographicSize at 5, so a three-touch frame
		// neither pans nor zooms.
		Engine.Frame(0.1f, a, b, Finger(TouchPhase.Moved, 300, 10));
		Assert.Equal(5.0f, camera.orthographicSize);
		// While isOverUI is true, a two-finger move, a began touch and two single-finger moves all
		// leave both size and position unchanged.
		UICamera.isOverUI = true;
		try
		{
			Engine.Frame(0.1f, a, b);
			Engine.Frame(0.1f, Finger(TouchPhase.Began, 100, 0));
			Engine.Frame(0.1f, a);
			Engine.Frame(0.1f, a);
		}
		finally { UICamera.isOverUI = false; }
		Assert.Equal(5.0f, camera.orthographicSize);
		Assert.Equal("(0, 0, -28.2)", s.Camera.transform.position.ToString());
	}

	[Fact]
	public void GetItemWithAnMtypeThatHasNoBranchRecordsOnlyType()
	{
		Scene s = Scene.Load();
		// Mtype 5 has no branch, so after 3 seconds type holds 5, ContinueUIShow stays 0 and every
		// listed part is hidden.
		UIGetItemDirection.Instance.GetItem(new TN_Item(), 5);
		Scene.Run(3.0f);
		Assert.Equal(5, UIGetItemDirection.Instance.type);
		Assert.Equal(0, UIGetItemDirection.Instance.ContinueUIShow);
		foreach (GameObject part in new[] { s.EffectFX, s.BlackBack, s.BoxEffect, s.BackBoard, s.Button_Ok, s.GetItemIcon, s.BackLight })
			Assert.False(part.activeSelf);
	}

	[Fact]
	public void TextFormOfGetItemShowsTheAmountAndHidesTheName()
	{
		Scene s = Scene.Load();
		s.Label_Name_Obj.SetActive(true);
		UIGetItemDirection.Instance.GetItem(new TN_Item(), 32);
		Assert.True(s.Label_Name_Obj.activeSelf);
		// The string overload takes the amount as shown text and hides the name label, which the
		// item overload left active.
		UIGetItemDirection.Instance.GetItem("1,200", 32);
		Assert.False(s.Label_Name_Obj.activeSelf);
		Assert.Equal("1,200", s.Label_Ruby_Number.GetComponent<UILabel>().text);
		Assert.Equal("get_ruby02", s.GetItemRuby.GetComponent<UITexture>().mainTexture.name);
	}

	[Fact]
	public void ClosingMidSequenceKeepsEveryPartHidden()
	{
		Scene s = Scene.Load();
		UIGetItemDirection.Instance.GetItem(new TN_Item { _item_icon_path = "item/sword" }, 0);
		Scene.Run(1.9f);
		// Closing at 1.9 seconds, then running 3 more, checks that no pending step shows a part
		// again after the close.
		UIGetItemDirection.Instance.CloseGetItem();
		Scene.Run(3.0f);
		foreach (GameObject part in new[] { s.BlackBack, s.BackBoard, s.Button_Ok, s.GetItemIcon, s.Label_Name_Obj, s.BackLight, s.TenItemList })
			Assert.False(part.activeSelf);
	}

	[Fact]
	public void OneShotSpriteStopsOnItsLastFrameAndDeactivates()
	{
		Scene s = Scene.Load();
		s.Sprite.GetComponent<UISpriteDirection>().SpriteStart();
		// At 0.2 seconds the sprite is still playing; by 0.3 seconds it has stopped on frame2 and
		// turned itself off.
		Scene.Run(0.2f);
		Assert.True(s.Sprite.activeSelf);
		Scene.Run(0.1f);
		Assert.False(s.Sprite.activeSelf);
		Assert.Equal("frame2", s.Sprite.GetComponent<UITexture>().mainTexture.name);
	}

	[Fact]
	public void NegativeCountsShowInParentheses()
	{
		Scene s = Scene.Load();
		System_GameData.This()._ruby = -1500;
		System_GameData.This()._token = -1234567;
		// One frame is needed for the count labels to read the new values; -1500 becomes
		// "(1,500)".
		Engine.Frame(0.1f);
		Assert.Equal("(1,500)", s.RubyCount.GetComponent<UILabel>().text);
		Assert.Equal("(1,234,567)", s.TokenCount.GetComponent<UILabel>().text);
	}

	[Fact]
	public void SecondSingletonDestroysItsOwnObject()
	{
		GameObject[] copies = new GameObject[4];
		Scene s = Scene.Load(() =>
		{
			for (int i = 0; i < copies.Length; i++) copies[i] = new GameObject("copy" + i);
			copies[0].AddComponent<TouchCameraControl>();
			copies[1].AddComponent<UIGetItemDirection>();
			copies[2].AddComponent<UILoadingDircetion>();
			copies[3].AddComponent<System_DrawShop>();
		});
		// Each copy is added during loading, and each is destroyed, so Unity's overloaded ==
		// reports it as null.
		foreach (GameObject copy in copies) Assert.True(copy == null);
		Assert.Same(s.Camera.GetComponent<TouchCameraControl>(), TouchCameraControl.Instance);
		Assert.Same(s.Reward.GetComponent<UIGetItemDirection>(), UIGetItemDirection.Instance);
		Assert.Same(s.Loading.GetComponent<UILoadingDircetion>(), UILoadingDircetion.Instance);
		Assert.Same(s.DrawShop.GetComponent<System_DrawShop>(), System_DrawShop.Instance);
	}

	[Fact]
	public void InstanceLogsAnErrorWhileNoneHasWoken()
	{
		Scene.Load();
		// An empty scene builder leaves no instance awake; each Instance read below writes one
		// error line, in the order read.
		Engine.LoadScene(() => { });
		StringWriter log = new StringWriter();
		TextWriter stderr = System.Console.Error;
		System.Console.SetError(log);
		try
		{
			Assert.True(TouchCameraControl.Instance == null);
			Assert.True(UIGetItemDirection.Instance == null);
			Assert.True(UILoadingDircetion.Instance == null);
			Assert.True(System_DrawShop.Instance == null);
		}
		finally { System.Console.SetError(stderr); }
		Assert.Equal("TouchCameraControl == null\nUIGetItemDirection == null\nUILoadingDircetion == null\nSystem_DrawShop == null\n", log.ToString());
	}
}
