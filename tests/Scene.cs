using System;
using System.IO;
using System.Xml;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Builds in code the parts of the game's scenes that the tests need, as the scene files would hold them.
static class Scene
{
	public static GameManager game;
	public static SoundManager sound;
	public static BackgroundMusic music;

	// A fresh start at that level: an empty scene, a new save folder, and the game's statics as at launch.
	public static void Fresh(int level)
	{
		if (Engine.errors.Count > 0) System.IO.File.AppendAllText("/tmp/errs.txt", string.Join("\n", Engine.errors) + "\n----\n");
		Engine.Clear(level);
		Application.persistentDataPath = Directory.CreateTempSubdirectory("elremex").FullName;
		GameManager.targetFail = false;
		GameManager.lang = 0;
		GameManager.sery = 0;
		GameManager.isBgOn = GameManager.isEffectOn = true;
		Main.startGame = true;
		Cube.cubeID = 0;
	}

	static string SavePath { get { return Path.Combine(Application.persistentDataPath, "save.xml"); } }

	// Writes the save of a player who has these stars in the first levels (Forest 0 to 35, Desert 36 to 71).
	public static void Save(params int[] stars)
	{
		XmlDocument doc = new XmlDocument();
		doc.Load(Path.Combine(AppContext.BaseDirectory, "StreamingAssets", "save.xml"));
		for (int i = 0; i < stars.Length; i++)
			doc.GetElementsByTagName("stars")[i].InnerText = stars[i].ToString();
		doc.Save(SavePath);
	}

	// What the save on disk holds under that tag, by index in document order.
	public static string Saved(string tag, int index)
	{
		XmlDocument doc = new XmlDocument();
		doc.Load(SavePath);
		return doc.GetElementsByTagName(tag)[index].InnerText;
	}

	public static GameObject Obj(string name, float x = 0, float y = 0, float z = 0, string tag = "Untagged", GameObject parent = null)
	{
		GameObject g = new GameObject(name) { tag = tag };
		g.transform.position = new Vector3(x, y, z);
		if (parent != null)
			g.transform.parent = parent.transform;
		return g;
	}

	public static GameObject Box(string name, float x, float y, float z, float sx, float sy, float sz, string tag = "Untagged", GameObject parent = null)
	{
		GameObject g = Obj(name, x, y, z, tag, parent);
		g.transform.localScale = new Vector3(sx, sy, sz);
		g.AddComponent<Collider>();
		return g;
	}

	public static GUITexture Gui(string name, float x, float y, GameObject parent = null)
	{
		GUITexture t = Obj(name, x, y, 0, parent: parent).AddComponent<GUITexture>();
		t.pixelInset = new Rect(-40, -40, 80, 80);
		return t;
	}

	static void Clips(object script)
	{
		foreach (FieldInfo f in script.GetType().GetFields())
			if (f.FieldType == typeof(AudioClip))
				f.SetValue(script, new AudioClip(f.Name));
	}

	// The camera with the GameManager and the save, the sound and music objects, and the touch controls.
	public static GameManager Camera(int gameType = 0)
	{
		GameObject cam = Obj("Main Camera", 0, 6, -4, "MainCamera");
		cam.transform.rotation = Quaternion.Euler(50, 0, 0);
		cam.AddComponent<Camera>();
		cam.AddComponent<XmlManager>().fileName = "save";
		game = cam.AddComponent<GameManager>();
		game.gameType = gameType;
		GameObject s = Obj("SoundManager");
		s.AddComponent<AudioSource>();
		Clips(sound = s.AddComponent<SoundManager>());
		GameObject m = Obj("BackgroundMusic");
		m.AddComponent<AudioSource>();
		Clips(music = m.AddComponent<BackgroundMusic>());
		GameObject contol = Obj("contol", parent: Obj("Basic"));
		Gui("up", 0.1f, 0.5f, contol);
		Gui("right", 0.25f, 0.3f, contol);
		Gui("down", 0.1f, 0.1f, contol);
		Gui("left", 0f, 0.3f, contol);
		return game;
	}

	public static Cube CubeAt(float x, float z)
	{
		GameObject g = Box("Cube", x, 0, z, 1, 1, 1, "Cube");
		g.AddComponent<Renderer>();
		return g.AddComponent<Cube>();
	}

	public static Character Player(string name, float x, float z)
	{
		GameObject g = Box(name, x, 0.5f, z, 0.3f, 1, 0.3f, "Player");
		g.AddComponent<Animation>();
		g.AddComponent<checkSwitch>();
		return g.AddComponent<Character>();
	}

	public static void Run(int frames)
	{
		for (int i = 0; i < frames; i++)
			Engine.Frame();
	}

	// Presses a key for one frame, then lets the characters walk.
	public static void Press(string key, int frames = 20)
	{
		Input.Press(key);
		Run(frames);
	}

	public static Vector2 At(GUITexture t)
	{
		Vector3 p = t.transform.position;
		return new Vector2(p.x * Screen.width + t.pixelInset.x + t.pixelInset.width / 2, p.y * Screen.height + t.pixelInset.y + t.pixelInset.height / 2);
	}

	public static void Tap(GUITexture t, TouchPhase phase = TouchPhase.Ended)
	{
		Input.SetTouches(new Touch { phase = phase, position = At(t) });
		Engine.Frame();
	}
}
