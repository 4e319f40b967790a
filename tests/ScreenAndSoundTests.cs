/*
 * Checks story image playback, music and sound effects, the chain of debug menus, and the small
 * menu screens. `Images` builds a `ShowImageHandler` with numbered textures, and `Play` steps
 * frames, recording each texture shown and whether a control button was on during play. Each test
 * starts from `Scene.Fresh` and reads the results from component state, the console or
 * `Application.loadedLevel`.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class ScreenAndSoundTests
{
	static ShowImageHandler Images(int count)
	{
		GameObject screen = Scene.Obj("story");
		screen.AddComponent<Renderer>();
		ShowImageHandler images = screen.AddComponent<ShowImageHandler>();
		images.queue = Enumerable.Range(0, count).Select(i => new Texture2D("image " + i)).ToList();
		images.interval = 0.3f;
		images.fadeSpeed = 5;
		return images;
	}

	static List<Texture> Play(ShowImageHandler images, GUITexture control, bool[] controlWhilePlaying)
	{
		List<Texture> shown = new List<Texture>();
		// The first two frames always run, so playback has time to switch the renderer on. After
		// that the loop stops when the renderer goes off, the handler is destroyed, or 400 frames
		// have passed.
		for (int i = 0; i < 400 && images != null && (i < 2 || images.renderer.enabled); i++)
		{
			Scene.Run(1);
			Texture now = images != null ? images.renderer.material.mainTexture : null;
			if (now != null && images.renderer.enabled && !shown.Contains(now))
				shown.Add(now);
			if (images != null && images.renderer.enabled)
				controlWhilePlaying[0] |= control.enabled;
		}
		return shown;
	}

	[Fact]
	public void StoryImagesPlayTheLanguagesThirdWithTheControlsOffThenGo()
	{
		Scene.Fresh(2);
		Scene.Camera();
		GameManager.lang = 1;
		ShowImageHandler images = Images(6);
		images.destroyedAtTheEnd = true;
		GUITexture up = GameObject.Find("Basic/contol/up").GetComponent<GUITexture>();
		bool[] controlOn = new bool[1];
		List<Texture> shown = Play(images, up, controlOn);
		// Six images across three languages give two each, so lang 1 plays images 2 and 3.
		Assert.Equal(new[] { "image 2", "image 3" }, shown.Select(t => t.name));
		Assert.False(controlOn[0]);
		// The destroyed component compares equal to null, as `destroyedAtTheEnd` asks; after that
		// the controls come back.
		Assert.True(images == null);
		Assert.True(up.enabled);

		ShowImageHandler later = Images(6);
		later.autoPlay = false;
		Scene.Run(2);
		// `Playback` with index 5 plays only that image. Without `destroyedAtTheEnd` the handler
		// stays alive and its renderer ends up off.
		later.Playback(new[] { 5 });
		shown = Play(later, up, controlOn);
		Assert.Equal(new[] { "image 5" }, shown.Select(t => t.name));
		Assert.True(later != null);
		Assert.False(later.renderer.enabled);
	}

	[Fact]
	public void EffectsPlayWhenSoundIsOnAndEachSeriesHasItsMusic()
	{
		// Levels 2 to 37 take the Forest music and 38 to 73 the Desert music, so each pair checks
		// one edge of a series.
		foreach (var expected in new[] { (0, "ACBgmMenu"), (2, "ACBgmForest"), (37, "ACBgmForest"), (38, "ACBgmDesert"), (73, "ACBgmDesert") })
		{
			Scene.Fresh(expected.Item1);
			Scene.Camera();
			Scene.Run(1);
			Assert.True(Scene.music.audio.isPlaying);
			Assert.True(Scene.music.audio.loop);
			Assert.Equal(expected.Item2, Scene.music.audio.clip.name);
		}
		Scene.sound.PlaySoundEffect(Scene.sound.win, 0.5f);
		Assert.Equal(Scene.sound.win, Scene.sound.audio.lastOneShot);
		Assert.Equal(0.5f, Scene.sound.audio.volume);
		Scene.sound.setSwitchSound();
		Scene.sound.PlaySoundEffect(Scene.sound.lose, 1);
		// After `setSwitchSound`, playing `lose` leaves `win` as the last one-shot.
		Assert.Equal(Scene.sound.win, Scene.sound.audio.lastOneShot);

		Scene.Fresh(2);
		GameManager.isBgOn = false;
		Scene.Camera();
		Scene.Run(1);
		Assert.False(Scene.music.audio.isPlaying);
	}

	static void Click(float y)
	{
		// The touch is measured from the screen's top, so y 30 and 90 pick the first and second
		// buttons.
		Input.SetTouches(new Touch { phase = TouchPhase.Ended, position = new Vector2(80, Screen.height - y) });
		Scene.Run(2);
	}

	[Fact]
	public void EachDebugMenuReplacesItselfWithTheOneItNamesAndButtonsLogTheirTouch()
	{
		Scene.Fresh(0);
		GameObject holder = Scene.Obj("menus");
		holder.AddComponent<MainMenu>();
		Scene.Run(1);
		Click(30);
		// Each click removes the menu being shown and adds the one it names, and
		// `getCurrentLocation` follows the swap.
		Assert.Null(holder.GetComponent<MainMenu>());
		Assert.NotNull(holder.GetComponent<OptionMenu>());
		Assert.Equal(1, Menu.getCurrentLocation());
		Click(90);
		Assert.NotNull(holder.GetComponent<InGameMenu>());
		Assert.Equal(2, Menu.getCurrentLocation());
		Click(30);
		Assert.NotNull(holder.GetComponent<MainMenu>());
		Click(90);
		Assert.NotNull(holder.GetComponent<InGameMenu>());
		Click(90);
		Assert.NotNull(holder.GetComponent<OptionMenu>());
		Click(30);
		Assert.NotNull(holder.GetComponent<MainMenu>());

		StringWriter log = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(log);
		try
		{
			new NavigationButton(null, 2).OnTouch();
			new OptionButton(null).OnTouch();
		}
		finally { Console.SetOut(console); }
		// Carriage returns are removed, so the check holds whatever line ending the console
		// writes.
		Assert.Equal("On Touch: NavigationButton 2\nOn Touch: OptionButton\n", log.ToString().Replace("\r", ""));
	}

	[Fact]
	public void TheSmallScreensLoadTheirLevelsAndQuit()
	{
		Scene.Fresh(0);
		StartMenu start = Scene.Obj("start").AddComponent<StartMenu>();
		start.play = Scene.Gui("play", 0.5f, 0.5f);
		start.option = Scene.Gui("option", 0.5f, 0.2f);
		Scene.Run(1);
		Scene.Tap(start.play);
		Assert.Equal(1, Application.loadedLevel);

		Scene.Fresh(0);
		menu old = Scene.Obj("menu").AddComponent<menu>();
		old.start = Scene.Gui("start", 0.5f, 0.5f);
		old.quit = Scene.Gui("quit", 0.5f, 0.2f);
		// Quit works without a frame before the tap and sets `hasQuit`; start still loads level 1
		// afterwards.
		Scene.Tap(old.quit);
		Assert.True(Application.hasQuit);
		Scene.Tap(old.start);
		Assert.Equal(1, Application.loadedLevel);

		Scene.Fresh(40);
		Empty empty = Scene.Obj("empty").AddComponent<Empty>();
		empty.back = Scene.Gui("back", 0.1f, 0.9f);
		empty.menuLevel = 1;
		Scene.Tap(empty.back);
		Assert.Equal(1, Application.loadedLevel);
		empty = Scene.Obj("empty").AddComponent<Empty>();
		empty.menuLevel = 3;
		Scene.Run(1);
		// The second `Empty` has no back button, and space alone loads its `menuLevel`.
		Scene.Press("space", 1);
		Assert.Equal(3, Application.loadedLevel);

		Scene.Fresh(1);
		GameManager game = Scene.Camera();
		Transition_old levels = Scene.Obj("levels").AddComponent<Transition_old>();
		GUITexture[] buttons = Enumerable.Range(0, 10).Select(i => Scene.Gui("level " + i, 0.1f + i * 0.09f, 0.5f)).ToArray();
		levels.one = buttons[0]; levels.two = buttons[1]; levels.three = buttons[2]; levels.four = buttons[3]; levels.five = buttons[4];
		levels.six = buttons[5]; levels.seven = buttons[6]; levels.eight = buttons[7]; levels.nine = buttons[8]; levels.ten = buttons[9];
		Scene.Run(1);
		Scene.Tap(buttons[6]);
		// The seventh button, index 6, gives level 8: the index plus 2, as in the selector.
		Assert.Equal(8, game.nowLevel());
		Assert.Equal(8, Application.loadedLevel);
	}
}
