/*
 * Checks the save file, the title screen, the level selector and the options screen, each from a
 * `Scene.Fresh` start with an empty save folder and the game's statics reset. `Title` and
 * `Selector` build the objects that `Main` and `Transition` read. The tests drive frames with
 * `Scene.Run` and touches with `Scene.Tap`, then check component fields and
 * `Application.loadedLevel`. They share statics such as `GameManager.sery`, so they run one at a
 * time.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class SaveAndMenuTests
{
	[Fact]
	public void FirstStartCopiesTheDefaultSaveAndLaterStartsReadTheSavedCopy()
	{
		// The new save folder holds no save.xml, so the first `Run` starts the manager with no
		// saved copy.
		Scene.Fresh(0);
		GameObject holder = Scene.Obj("Save");
		XmlManager manager = holder.AddComponent<XmlManager>();
		manager.fileName = "save";
		holder.AddComponent<Example>();
		StringWriter log = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(log);
		// Console output is put back in `finally`, so a frame that throws still leaves later tests
		// writing to the real console.
		try { Scene.Run(1); } finally { Console.SetOut(console); }
		Assert.True(manager.available);
		string[] lines = log.ToString().Split('\n').Where(l => l.StartsWith("stars: ")).ToArray();
		// 72 star entries are 36 Forest and 36 Desert levels, one line each.
		Assert.Equal(72, lines.Length);
		Assert.Equal(new[] { "stars: 0", "stars: -1" }, lines.Take(2).Select(l => l.Trim()));

		manager.GetNodeByIndex("stars", 1).InnerText = "2";
		manager.Save();
		// There is no `Fresh` call here, so the save folder stays the same, and the new manager
		// must read the 2 that `Save` wrote.
		Engine.Clear();
		XmlManager later = Scene.Obj("Save").AddComponent<XmlManager>();
		later.fileName = "save";
		Scene.Run(1);
		Assert.Equal("2", later.GetNodeByIndex("stars", 1).InnerText);
	}

	/// <summary>
	/// Builds the title screen on the camera from `Scene.Camera`, which also carries the
	/// `XmlManager` that the title reads stars from.
	/// </summary>
	static Main Title()
	{
		GameManager game = Scene.Camera();
		Main main = game.gameObject.AddComponent<Main>();
		main.Bg = Scene.Gui("Bg", 0.5f, 0.5f);
		main.stages = new[] { Scene.Gui("Forest", 0, 0), Scene.Gui("Desert", 0, 0), Scene.Gui("Soon", 0, 0) };
		main.stagesBg = new Texture[3];
		main.setting = Scene.Gui("setting", 0.9f, 0.9f);
		main.leaf = Scene.Gui("leaf", 0.5f, 0.8f);
		main.selectGroup = Scene.Obj("selectGroup");
		main.locked = new Texture("locked");
		main.unlocked = new Texture("unlocked");
		main.Num = Scene.Obj("Num");
		main.Num.AddComponent<tk2dTextMesh>();
		main.NumAll = Scene.Obj("NumAll");
		main.NumAll.AddComponent<tk2dTextMesh>();
		main.Ani = Scene.Obj("Ani", 0, 0, -8);
		return main;
	}

	static Touch Swipe(float dx) { return new Touch { phase = TouchPhase.Moved, position = new Vector2(400, 240), deltaPosition = new Vector2(dx, 0) }; }

	[Fact]
	public void TitleShowsTheSavedStarsAndOpensDesertFrom54ForestStars()
	{
		Scene.Fresh(0);
		// 18 levels at 3 stars give 54, the least that opens Desert.
		Scene.Save(Enumerable.Repeat(3, 18).ToArray());
		Main main = Title();
		Scene.Run(2);
		// A tap two frames in leaves `phase` at 0; the same tap ten frames later moves it to 1.
		Scene.Tap(main.stages[0]);
		Assert.Equal(0, main.phase);
		Scene.Run(10);
		Scene.Tap(main.stages[0]);
		Assert.Equal(1, main.phase);
		Assert.True(main.selectGroup.activeSelf);
		Scene.Run(70);
		Assert.Equal(2, main.mode);
		// 54 of 216 is 54 of 72 levels times 3 stars; 54 of 108 counts Forest's 36 levels only.
		Assert.Equal("54/216", main.NumAll.GetComponent<tk2dTextMesh>().shownText);
		Assert.Equal("54/108", main.Num.GetComponent<tk2dTextMesh>().shownText);
		Assert.Equal(main.unlocked, main.stages[1].texture);

		Input.SetTouches(Swipe(-50));
		Scene.Run(25);
		Assert.Equal(1, main.currentStage);
		// After the swipe moves to stage 1, "right" goes back to 0 and "left" returns to 1 before
		// the tap.
		Scene.Press("right", 25);
		Assert.Equal(0, main.currentStage);
		Scene.Press("left", 25);
		Scene.Tap(main.stages[1]);
		Assert.Equal(1, GameManager.sery);
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void DesertStaysLockedBelow54ForestStarsWhileSettingsAndForestOpen()
	{
		Scene.Fresh(0);
		// 17 levels at 3 stars plus one at 2 give 53, one short of 54.
		Scene.Save(Enumerable.Repeat(3, 17).Append(2).ToArray());
		GameManager.sery = 1;
		Main main = Title();
		Scene.Run(1);
		Input.Press("space");
		Scene.Run(70);
		Assert.Equal(main.locked, main.stages[1].texture);
		Input.SetTouches(Swipe(-50));
		Scene.Run(25);
		Scene.Tap(main.stages[1]);
		// Tapping the locked stage leaves level 0 loaded and the camera in place.
		Assert.Equal(0, Application.loadedLevel);
		Assert.NotNull(GameObject.Find("Main Camera"));

		Scene.Tap(main.setting);
		// Level 74 is the options scene that the last test starts with `Fresh(74)`.
		Assert.Equal(74, Application.loadedLevel);
		Scene.Fresh(0);
		Title();
		// Space takes the place of the first tap, and "a" then picks Forest, so `sery` goes back
		// to 0 even though the previous half left it at 1.
		Input.Press("space");
		Scene.Run(80);
		Input.Press("a");
		Scene.Run(1);
		Assert.Equal(0, GameManager.sery);
		Assert.Equal(1, Application.loadedLevel);
	}

	static Transition Selector()
	{
		Scene.Camera();
		GameObject holder = Scene.Obj("Selector");
		holder.AddComponent<XmlManager>().fileName = "save";
		Transition t = holder.AddComponent<Transition>();
		t.level = new GUITexture[18];
		t.levelText = new GUITexture[36];
		for (int i = 0; i < 36; i++)
		{
			// The text row uses `i % 18`, so texts 18 to 35 sit on the same 6-by-3 grid as 0 to
			// 17, one page each; for example, i = 20 lands at x 0.39, y 0.7, and i = 7 lands at x
			// 0.27, y 0.5.
			t.levelText[i] = Scene.Gui("text " + i, 0.15f + i % 6 * 0.12f, 0.7f - i % 18 / 6 * 0.2f);
			if (i < 18)
				t.level[i] = Scene.Gui("level " + i, 0.15f + i % 6 * 0.12f, 0.7f - i / 6 * 0.2f);
		}
		t.stageEnabled = new bool[36];
		t.stageStar = new int[36];
		t.BG = Scene.Gui("BG", 0.5f, 0.5f);
		t.bgImage = new[] { new Texture("forest"), new Texture("desert") };
		t.zero = new Texture("0");
		t.one = new Texture("1");
		t.two = new Texture("2");
		t.three = new Texture("3");
		t.locked = new Texture("locked");
		t.left = Scene.Gui("left", 0.05f, 0.05f);
		t.right = Scene.Gui("right", 0.95f, 0.05f);
		t.goback = Scene.Gui("goback", 0.05f, 0.93f);
		return t;
	}

	[Fact]
	public void SelectorShowsTheSavedStarsAndLoadsOnlyOpenLevels()
	{
		Scene.Fresh(1);
		Scene.Save(3, 2, 1, -1);
		Transition t = Selector();
		Scene.Run(2);
		Assert.Equal(new[] { t.three, t.two, t.one, t.locked }, t.level.Take(4).Select(l => l.texture));
		Assert.Equal(t.bgImage[0], t.BG.texture);
		// Level 3 holds -1 and shows as locked, so tapping it loads nothing.
		Scene.Tap(t.levelText[3]);
		Assert.NotNull(GameObject.Find("Selector"));

		Scene.Tap(t.right);
		Scene.Run(1);
		Assert.True(t.left.enabled);
		Assert.False(t.levelText[0].enabled);
		Scene.Tap(t.left);
		Scene.Tap(t.levelText[1]);
		// The loaded scene is the index plus 2 plus 36 per series: index 1 in Forest gives 3, and
		// index 0 with `sery` 1 gives 38.
		Assert.Equal(3, Application.loadedLevel);

		Scene.Fresh(1);
		GameManager.sery = 1;
		t = Selector();
		Scene.Run(1);
		Scene.Tap(t.levelText[0]);
		Assert.Equal(38, Application.loadedLevel);
	}

	[Fact]
	public void SelectorBackAndKeypadLoadTheirLevels()
	{
		Scene.Fresh(1);
		Transition t = Selector();
		Scene.Run(1);
		Input.Press("keypad4");
		Scene.Run(1);
		Assert.Equal(5, Application.loadedLevel);
		t = Selector();
		Scene.Run(1);
		Scene.Tap(t.goback);
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void OptionsFollowTheTogglesCycleTheLanguageAndReachTheNextTitle()
	{
		Scene.Fresh(74);
		// `isBgOn` is cleared before the camera is built, so the background toggle starts off.
		GameManager.isBgOn = false;
		GameManager game = Scene.Camera();
		OptionScreen options = Scene.Obj("Options").AddComponent<OptionScreen>();
		options.manager = game.GetComponent<XmlManager>();
		options.bg = Scene.Obj("bg");
		options.bg.AddComponent<tk2dUIToggleControl>();
		options.effect = Scene.Obj("effect");
		options.effect.AddComponent<tk2dUIToggleControl>();
		options.lang = Scene.Obj("lang");
		options.lang.AddComponent<Renderer>();
		options.eng = new Texture("eng");
		options.chi = new Texture("chi");
		options.jpn = new Texture("jpn");
		options.re = Scene.Gui("return", 0.1f, 0.9f);
		Scene.Run(2);
		Assert.False(options.bg.GetComponent<tk2dUIToggleControl>().IsOn);
		Assert.True(options.effect.GetComponent<tk2dUIToggleControl>().IsOn);
		options.effect.GetComponent<tk2dUIToggleControl>().IsOn = false;
		Scene.Run(1);
		Assert.False(game.getEffectOn());

		int[] seen = new int[4];
		for (int i = 0; i < 4; i++)
		{
			seen[i] = game.getLang();
			options.gameObject.SendMessage("OnClick");
			Scene.Run(1);
		}
		// Each value is read before the click, so three clicks wrap 2 back to 0 and the fourth
		// leaves 1.
		Assert.Equal(new[] { 0, 1, 2, 0 }, seen);
		Scene.Run(1);
		// After the fourth click the language is 1, which shows the `chi` texture.
		Assert.Equal(options.chi, options.lang.renderer.material.mainTexture);
		Scene.Tap(options.re);
		Assert.Equal(0, Application.loadedLevel);

		// The statics are reset before a fresh title, so lang 1 and both toggles off must be
		// reloaded from what the options set.
		GameManager.lang = 0;
		GameManager.isBgOn = GameManager.isEffectOn = true;
		Title();
		Scene.Run(1);
		Assert.Equal(1, GameManager.lang);
		Assert.False(GameManager.isBgOn);
		Assert.False(GameManager.isEffectOn);
	}
}
