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
		Engine.Clear(level);
		// Each call gets its own new temporary folder, so a save written by one test is never read
		// by the next.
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
		// Starts from the save shipped in StreamingAssets, so every tag not set here keeps its
		// launch value, including stars past the given count.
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
		// An index past the number of matching tags throws in the same way.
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
		// An 80 by 80 inset centred on the position. At depends on this to find the centre.
		t.pixelInset = new Rect(-40, -40, 80, 80);
		return t;
	}

	static void Clips(object script)
	{
		// Gives each public AudioClip field a clip named after the field, so tests can check which
		// clip is playing by its name.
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
		// The name "save" goes with the save.xml that Save writes and Saved reads.
		cam.AddComponent<XmlManager>().fileName = "save";
		game = cam.AddComponent<GameManager>();
		game.gameType = gameType;
		GameObject s = Obj("SoundManager");
		s.AddComponent<AudioSource>();
		Clips(sound = s.AddComponent<SoundManager>());
		GameObject m = Obj("BackgroundMusic");
		m.AddComponent<AudioSource>();
		Clips(music = m.AddComponent<BackgroundMusic>());
		// The misspelt "contol" stays, since tests look up "Basic/contol/up" by that path.
		GameObject contol = Obj("contol", parent: Obj("Basic"));
		Gui("up", 0.1f, 0.5f, contol);
		Gui("right", 0.25f, 0.3f, contol);
		Gui("down", 0.1f, 0.1f, contol);
		Gui("left", 0f, 0.3f, contol);
		return game;
	}

	// A level's camera with the pause and result screens that GameManager drives, and the result spots.
	public static GameManager Level(int gameType)
	{
		GameManager g = Camera(gameType);
		g.ResultGroup = Obj("ResultGroup");
		g.star1 = Gui("star1", 0.3f, 0.6f, g.ResultGroup);
		g.star2 = Gui("star2", 0.5f, 0.6f, g.ResultGroup);
		g.star3 = Gui("star3", 0.7f, 0.6f, g.ResultGroup);
		g.Rmenu = Gui("Rmenu", 0.3f, 0.2f, g.ResultGroup);
		g.Rretry = Gui("Rretry", 0.5f, 0.2f, g.ResultGroup);
		g.Rnext = Gui("Rnext", 0.7f, 0.2f, g.ResultGroup);
		g.starT = new Texture("starT");
		g.starF = new Texture("starF");
		g.GUIGroup = Obj("GUIGroup");
		g.back = Gui("back", 0, 0, g.GUIGroup);
		g.resume = Gui("resume", 0, 0, g.GUIGroup);
		g.restart = Gui("restart", 0, 0, g.GUIGroup);
		g.pause = Gui("pause", 0, 0);
		g.clear = Obj("clear");
		g.fail = Obj("fail");
		g.secondCam = Obj("secondCam");
		// Kept far from the level so they touch nothing in it. They sit one unit apart in x.
		Obj("maleCube", -999, 0, -1000);
		Obj("femaleCube", -1000, 0, -1000);
		g.menuLevel = 1;
		// Registered so that a resource load by the name "PSHeart" finds an object.
		Resources.Register("PSHeart", new GameObject("PSHeart"));
		return g;
	}

	// An Operate or Switch under a parent that holds its "PointMale" and "Point" pointers, as the game's prefabs are.
	public static T Part<T>(string name, float x, float y, float z, float sx, float sy, float sz, string tag) where T : Component
	{
		// The group sits at ground height. Both pointers are one unit above the part's x and z,
		// whatever the part's own height.
		GameObject group = Obj(name + " group", x, 0, z);
		Obj("PointMale", x, 1, z, parent: group);
		Obj("Point", x, 1, z, parent: group);
		GameObject g = Box(name, x, y, z, sx, sy, sz, tag, group);
		g.AddComponent<Renderer>();
		return g.AddComponent<T>();
	}

	public static GameObject Ani(string name, GameObject parent, string playing = null)
	{
		GameObject a = Obj(name, parent: parent);
		Animation animation = a.AddComponent<Animation>();
		animation.clip = new AnimationClip(name, 1);
		if (playing != null)
			animation.Play(playing);
		return a;
	}

	// A gate above the edge between two cubes.
	public static Gate GateAt(float x, float z, bool active)
	{
		// A thin post 1.5 high, standing on the edge at x, z.
		Gate gate = Part<Gate>("Gate", x, 1.5f, z, 0.2f, 1, 0.2f, "Operate");
		gate.m_active = active;
		gate.ani = Ani("gate", gate.transform.parent.gameObject);
		return gate;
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
		// The key is down for one frame only. The remaining frames let movement finish.
		Input.Press(key);
		Run(frames);
	}

	public static Vector2 At(GUITexture t)
	{
		Vector3 p = t.transform.position;
		// The texture's centre in pixels. With a width of 800, x 0.1 gives 80 - 40 + 80/2 = 80.
		return new Vector2(p.x * Screen.width + t.pixelInset.x + t.pixelInset.width / 2, p.y * Screen.height + t.pixelInset.y + t.pixelInset.height / 2);
	}

	public static void Tap(GUITexture t, TouchPhase phase = TouchPhase.Ended)
	{
		// A single touch at the texture's centre for one frame. Ended is the default, which is the
		// phase of a finished tap.
		Input.SetTouches(new Touch { phase = phase, position = At(t) });
		Engine.Frame();
	}
}
