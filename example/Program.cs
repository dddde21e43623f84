/*
 * Plays the example scene through each script's job and prints what a player would see. Time moves
 * only through Engine.Frame, called directly or through Scene.Run and Sample, so each printed time
 * is the sum of the frame lengths run before it. Calls such as OnButtonStart or GetItem act at
 * once between frames, and any coroutine they start runs to its first yield straight away. All
 * sections share one scene and run in order, so each one starts from whatever the one before it
 * left.
 */
using System;
using System.Linq;
using UnityEngine;

// The start: loads the example scene, plays the engine's part frame by frame, makes the taps and
// touches a player would, and prints what the player sees.
Scene s = Scene.Load();

Console.WriteLine("Title screen");
UIIntroDirction intro = s.Intro.GetComponent<UIIntroDirction>();
// Ten frames of 0.1 s. Titleflag is read right after the tap, so it shows whether that tap took.
Scene.Run(1.0f);
intro.OnButtonStart();
Console.WriteLine("  tap at 1.0 s: " + (intro.Titleflag ? "accepted" : "ignored"));
// Sixteen more frames put the second tap at 2.6 s. The title test waits 3.0 s before its tap.
Scene.Run(1.6f);
intro.OnButtonStart();
Console.WriteLine("  tap at 2.6 s: " + (intro.Titleflag ? "accepted" : "ignored"));
Console.WriteLine("Logo flicker, a frame each 0.05 s (# on, . off), then on for 10 s:");
// 32 frames of 0.05 s cover 1.6 s. Each frame is compared by reference with this scene's LogoOn
// texture.
string flicker = "";
for (int i = 0; i < 32; i++)
{
	Engine.Frame(0.05f);
	flicker += s.UICharacter.GetComponent<UITexture>().mainTexture == s.LogoOn ? "#" : ".";
}
Console.WriteLine("  " + flicker);
Scene.Run(1.3f);
Console.WriteLine("  overlay alpha each 0.1 s: " + Sample(23, () => s.UIBlack.GetComponent<UITexture>().alpha.ToString("0.0")));
intro.OnButtonStart();
Console.WriteLine($"  title {Shown(s.UITile)}, logo {Shown(s.UICharacter)}, overlay {Shown(s.UIBlack)}; a later tap changes nothing");

Console.WriteLine("Loading bar");
UILoadingDircetion.Instance.begin_Load();
// The left operand is read before Sample runs any frame, so the first figure is the fill straight
// after begin_Load. The test expects 0.1 there, then ten 0.1 s steps up to 1.0, then the bar
// hidden.
Console.WriteLine("  fill each 0.1 s: " + s.LoadingFill.GetComponent<UITexture>().fillAmount.ToString("0.0") + " "
	+ Sample(10, () => s.LoadingFill.activeSelf ? s.LoadingFill.GetComponent<UITexture>().fillAmount.ToString("0.0") : "hidden"));

Console.WriteLine("Sliding panel, placed at x 100");
// At load the panel already sits 2000 to the left, at x -1900. UIOpen(0.5) waits 0.5 s and then
// slides it back to 100 by 1.0 s, so ten samples cover the whole slide.
UIMenuDirection menu = s.Menu.GetComponent<UIMenuDirection>();
menu.UIOpen(0.5f);
Console.WriteLine("  UIOpen(0.5), x each 0.1 s: " + Sample(10, () => s.Menu.transform.position.x.ToString("0")));
menu.UIOpen(0.0f);
// Two frames, 0.2 s, so the close lands while the slide is still moving.
Scene.Run(0.2f);
Console.WriteLine($"  UIOpen(0) and close mid-slide at x {s.Menu.transform.position.x:0}:");
menu.UIClose();
Console.WriteLine("  x each 0.1 s: " + Sample(3, () => s.Menu.transform.position.x.ToString("0")));

Console.WriteLine("Pop-in");
// The test expects disabling to snap the scale to 0, so the tween that follows starts from 0.
s.PopIn.SetActive(false);
Console.WriteLine($"  disabled: scale {s.PopIn.transform.localScale.x}, {Shown(s.PopIn)}");
s.PopIn.SetActive(true);
// Nine frames of 0.05 s, 0.45 s in all, which is enough to show the overshoot above 1.
Console.WriteLine("  enabled, scale each 0.05 s: " + Sample(9, () => s.PopIn.transform.localScale.x.ToString("0.00"), 0.05f));

Console.WriteLine("Staggered pop-in (first_Dealy 0.5 s)");
// SetActive(false) ends the coroutines in Punch's tree and sends OnDisable. SetActive(true) sends
// OnEnable again, so whatever Punch starts on enable begins from this moment rather than from
// load.
s.Punch.SetActive(false);
s.Punch.SetActive(true);
Console.WriteLine("  scales each 0.1 s: " + Sample(11, () => string.Join("/", s.PunchItems.Select(p => p.transform.localScale.x.ToString("0.0")))));

Console.WriteLine("Spinner, 5 degrees a frame");
// The spinner has turned on every frame since load, so z starts high and climbs 5 with each
// sample.
Console.WriteLine("  z each frame: " + Sample(4, () => s.Spinner.transform.eulerAngles.z.ToString("0")));

Console.WriteLine("Counters");
System_GameData.This()._ruby = 1234567;
System_GameData.This()._token = -1500;
// One frame lets the counters' Update copy the new values into their labels.
Engine.Frame(0.1f);
Console.WriteLine($"  ruby 1234567 shows {s.RubyCount.GetComponent<UILabel>().text}, token -1500 shows {s.TokenCount.GetComponent<UILabel>().text}");

Console.WriteLine("Frame animation at 10 frames a second");
UISpriteDirection sprite = s.Sprite.GetComponent<UISpriteDirection>();
sprite.LoopType = true;
sprite.SpriteStart();
// At 10 frames a second and 0.1 s frames, the art moves one texture per sample and wraps after
// frame2.
Console.WriteLine("  loop: " + Sample(5, () => s.Sprite.GetComponent<UITexture>().mainTexture.name));
sprite.LoopType = false;
sprite.SpriteStart();
Console.WriteLine("  one-shot: " + Sample(3, () => s.Sprite.GetComponent<UITexture>().mainTexture.name + " " + Shown(s.Sprite)));

// Part order sets the order of the names printed in each change line.
GameObject[] parts = { s.BlackBack, s.BoxEffect, s.BackBoard, s.Button_Ok, s.GetItemIcon, s.GetItemRuby, s.BackLight };
UIGetItemDirection reward = UIGetItemDirection.Instance;
// Resources.Load looks for Resources/item/sword.png beside the program and names the texture after
// the file, so the icon prints as "sword".
TN_Item sword = new TN_Item { _item_icon_path = "item/sword", _item_name = "Sword" };
Console.WriteLine("Item reward, type 0");
reward.GetItem(sword, 0);
Console.WriteLine($"  flash alpha {s.EffectFX.GetComponent<UITexture>().alpha}, icon {s.GetItemIcon.GetComponent<UITexture>().mainTexture.name}, name {s.Label_Item_Name.GetComponent<UILabel>().text}");
Console.WriteLine("  at 0.0 s: " + string.Join(" ", parts.Where(p => p.activeSelf).Select(p => "+" + p.name)));
// This snapshot is the baseline for the first frame. Each frame then prints only the parts whose
// state flipped.
bool[] was = parts.Select(p => p.activeSelf).ToArray();
for (int frame = 1; frame <= 22; frame++)
{
	Engine.Frame(0.1f);
	// The Where overload's index pairs each part with its own entry in the previous snapshot.
	string changes = string.Join(" ", parts.Where((p, i) => p.activeSelf != was[i]).Select(p => (p.activeSelf ? "+" : "-") + p.name));
	// Frames are 0.1 s long, so frame / 10 is the time. Type 0 is expected to show the board at
	// 1.8 s and the light at 2.1 s.
	if (changes != "") Console.WriteLine($"  at {frame / 10.0f:0.0} s: {changes}");
	was = parts.Select(p => p.activeSelf).ToArray();
}
Console.Write($"  BackBoard punch: scale {s.BackBoard.transform.localScale.x:0.000}, ");
Scene.Run(1.0f);
// The iTween punch multiplies by (1 - k), which is 0 at the end, so the scale ends back exactly
// where it started.
Console.WriteLine($"a second later {s.BackBoard.transform.localScale.x}; flash {Shown(s.EffectFX)}");

Console.WriteLine("Close reward, type 2");
// Closing the type 0 reward first means the type 2 run starts from a closed pop-up.
reward.CloseGetItem();
reward.GetItem(sword, 2);
Scene.Run(0.5f);
for (int close = 1; close <= 3; close++)
{
	if (close == 3) reward.EndCountinueItem();
	reward.CloseGetItem();
	Console.WriteLine($"  close {close}{(close == 3 ? " after EndCountinueItem" : "")}: board {Shown(s.BackBoard)}, ten-item list {Shown(s.TenItemList)}");
	// Hiding the list again after each close lets the next close show whether it reopens the list.
	s.TenItemList.SetActive(false);
}

Console.WriteLine("Ruby reward");
reward.GetItem(sword, 21);
Scene.Run(0.5f);
Console.WriteLine($"  type 21: art {s.GetItemRuby.GetComponent<UITexture>().mainTexture.name} {Shown(s.GetItemRuby)}, amount {s.Label_Ruby_Number.GetComponent<UILabel>().text}, item icon {Shown(s.GetItemIcon)}");
reward.CloseGetItem();
// The string overload takes the amount as text rather than from an item.
reward.GetItem("1,200", 31);
Scene.Run(0.5f);
Console.WriteLine($"  text form \"1,200\", type 31: amount {s.Label_Ruby_Number.GetComponent<UILabel>().text}, name {Shown(s.Label_Name_Obj)}");
reward.CloseGetItem();

Console.WriteLine("Camera, size " + s.Camera.GetComponent<Camera>().orthographicSize);
// A Began at x 100, then five Moved frames of 10 px each, drag the finger 50 px to the right.
Engine.Frame(0.1f, Scene.Finger(TouchPhase.Began, 100, 0));
for (int i = 0; i < 5; i++) Engine.Frame(0.1f, Scene.Finger(TouchPhase.Moved, 110 + 10 * i, 10));
Console.WriteLine("  finger dragged 50 px right: camera at " + s.Camera.transform.position);
// The second finger moved -20 px this frame, so it was at 120 and the gap shrank from 120 to 100.
Engine.Frame(0.1f, Scene.Finger(TouchPhase.Moved, 0, 0), Scene.Finger(TouchPhase.Moved, 100, -20));
Console.WriteLine("  fingers 20 px closer: size " + s.Camera.GetComponent<Camera>().orthographicSize.ToString("0.00"));
// The second finger moved +40 px, so the gap grew from 60 to 100.
Engine.Frame(0.1f, Scene.Finger(TouchPhase.Moved, 0, 0), Scene.Finger(TouchPhase.Moved, 100, 40));
Console.WriteLine("  fingers 40 px apart: size " + s.Camera.GetComponent<Camera>().orthographicSize.ToString("0.00"));
TouchCameraControl.Instance.CamReset();
Console.WriteLine($"  CamReset: size {s.Camera.GetComponent<Camera>().orthographicSize}, camera at {s.Camera.transform.position}");

// Runs count frames of dt seconds and joins what read shows after each.
static string Sample(int count, Func<string> read, float dt = 0.1f)
{
	// Each slot is filled after its frame, so no value shows the state from before Sample began.
	string[] seen = new string[count];
	for (int i = 0; i < count; i++)
	{
		Engine.Frame(dt);
		seen[i] = read();
	}
	return string.Join(" ", seen);
}

// This reads activeSelf rather than activeInHierarchy, so it reports only the object's own flag.
static string Shown(GameObject go) => go.activeSelf ? "shown" : "hidden";
