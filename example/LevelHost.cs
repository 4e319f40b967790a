// The example host: it does Unity's part for one small two-character level (Forest level 1, scene index 2).
// It builds the scene in code, as the scene file would hold it, then reads one key name a line from standard
// input (up, down, left, right, z, space, q, w, e, r), presses it for one frame and steps frames until both
// characters stand still, printing each character's cube; when the level ends it prints the result.
using System;
using UnityEngine;

static class LevelHost
{
	/// <summary>
	/// Scene index of this level: Main compares Application.loadedLevel with it to tell a reload of
	/// the same level, which it rebuilds, from a move to another scene, which ends the run.
	/// </summary>
	const int Level = 2;

	static GameObject Obj(string name, float x, float y, float z, GameObject parent = null, string tag = "Untagged")
	{
		GameObject g = new GameObject(name) { tag = tag };
		g.transform.position = new Vector3(x, y, z);
		if (parent != null)
			g.transform.parent = parent.transform;
		return g;
	}

	/// <summary>
	/// The box's localScale is also its collider size, since a Collider here is a box of its
	/// object's scale centred on its position.
	/// </summary>
	static GameObject Box(string name, float x, float y, float z, Vector3 size, GameObject parent = null, string tag = "Untagged")
	{
		GameObject g = Obj(name, x, y, z, parent, tag);
		g.transform.localScale = size;
		g.AddComponent<Collider>();
		return g;
	}

	/// <summary>
	/// The 80-pixel inset is centred on the viewport point: at (0.5, 0.5) on an 800 by 480 screen
	/// the button covers x 360 to 440 and y 200 to 280.
	/// </summary>
	static GUITexture Gui(string name, float x, float y, GameObject parent = null)
	{
		GUITexture t = Obj(name, x, y, 0, parent).AddComponent<GUITexture>();
		t.pixelInset = new Rect(-40, -40, 80, 80);
		return t;
	}

	/// <summary>
	/// Every public AudioClip field of the script gets a clip named after the field, so the sound
	/// script holds no null clips.
	/// </summary>
	static T Sounds<T>(string name) where T : MonoBehaviour
	{
		GameObject g = Obj(name, 0, 0, 0);
		g.AddComponent<AudioSource>();
		T script = g.AddComponent<T>();
		foreach (var f in typeof(T).GetFields())
			if (f.FieldType == typeof(AudioClip))
				f.SetValue(script, new AudioClip(f.Name));
		return script;
	}

	// A row of four cubes: the male on the first, the female on the last, an active gate between the second and
	// the third, and the lever that opens it beside the second.
	static GameManager Build()
	{
		GameObject cam = Obj("Main Camera", 1.5f, 6, -4, tag: "MainCamera");
		cam.transform.rotation = Quaternion.Euler(50, 0, 0);
		cam.AddComponent<Camera>();
		cam.AddComponent<XmlManager>().fileName = "save";
		GameManager game = cam.AddComponent<GameManager>();
		cam.AddComponent<PreventObjectBlockingCamera>();
		game.gameType = 2;
		game.A = 10;
		game.B = 20;
		game.C = 30;
		game.menuLevel = 1;
		Sounds<SoundManager>("SoundManager");
		Sounds<BackgroundMusic>("BackgroundMusic");
		GameObject contol = Obj("contol", 0, 0, 0, Obj("Basic", 0, 0, 0));
		foreach (string button in new[] { "up", "right", "down", "left" })
			Gui(button, 0, 0, contol);

		game.ResultGroup = Obj("ResultGroup", 0, 0, 0);
		game.star1 = Gui("star1", 0.3f, 0.6f, game.ResultGroup);
		game.star2 = Gui("star2", 0.5f, 0.6f, game.ResultGroup);
		game.star3 = Gui("star3", 0.7f, 0.6f, game.ResultGroup);
		game.Rmenu = Gui("Rmenu", 0.3f, 0.2f, game.ResultGroup);
		game.Rretry = Gui("Rretry", 0.5f, 0.2f, game.ResultGroup);
		game.Rnext = Gui("Rnext", 0.7f, 0.2f, game.ResultGroup);
		game.starT = new Texture("starT");
		game.starF = new Texture("starF");
		game.GUIGroup = Obj("GUIGroup", 0, 0, 0);
		game.back = Gui("back", 0, 0, game.GUIGroup);
		game.resume = Gui("resume", 0, 0, game.GUIGroup);
		game.restart = Gui("restart", 0, 0, game.GUIGroup);
		game.pause = Gui("pause", 0, 0);
		game.clear = Obj("clear", 0, 0, 0);
		game.fail = Obj("fail", 0, 0, 0);
		game.secondCam = Obj("secondCam", 0, 0, 0);
		Obj("maleCube", -999, 0, -1000);
		Obj("femaleCube", -1000, 0, -1000);
		// Register takes PSHeart and its children out of the scene, so it exists only as a prefab
		// for Resources.Load.
		Resources.Register("PSHeart", new GameObject("PSHeart"));

		for (int x = 0; x < 4; x++)
		{
			GameObject cube = Box("Cube", x, 0, 0, new Vector3(1, 1, 1), tag: "Cube");
			cube.AddComponent<Renderer>();
			cube.AddComponent<Cube>();
		}
		foreach (string name in new[] { "male 1", "female 1" })
		{
			// The male starts at x 0 and the female at x 3, the first and last cube columns.
			GameObject player = Box(name, name == "male 1" ? 0 : 3, 0.5f, 0, new Vector3(0.3f, 1, 0.3f), tag: "Player");
			player.AddComponent<Animation>();
			player.AddComponent<checkSwitch>();
			player.AddComponent<checkTrap>();
			player.AddComponent<Character>();
		}

		GameObject gateGroup = Obj("Gate", 1.5f, 0, 0);
		Obj("PointMale", 1.5f, 1, 0, gateGroup);
		Obj("Point", 1.5f, 1, 0, gateGroup);
		// The gate's box stands at x 1.5, midway between cubes 1 and 2, and is tagged Operate.
		GameObject gateBox = Box("gate", 1.5f, 1.5f, 0, new Vector3(0.2f, 1, 0.2f), gateGroup, "Operate");
		gateBox.AddComponent<Renderer>();
		Gate gate = gateBox.AddComponent<Gate>();
		gate.m_active = true;
		gate.ani = Obj("gate model", 1.5f, 1, 0, gateGroup);
		gate.ani.AddComponent<Animation>().Play("active");

		GameObject leverGroup = Obj("Lever", 1, 0, 1);
		Obj("PointMale", 1, 1, 1, leverGroup);
		Obj("Point", 1, 1, 1, leverGroup);
		LevelSwitch lever = Obj("lever", 1, 0.5f, 0.8f, leverGroup, "Switch").AddComponent<LevelSwitch>();
		lever.targets = new[] { gateBox };
		lever.ani = Obj("switch", 1, 0.5f, 0.8f, leverGroup);
		lever.ani.AddComponent<Animation>().Play("up");
		Obj("handle", 1, 0.5f, 0.8f, lever.ani).AddComponent<Renderer>();
		// The trigger sits at x 1 and, being 0.4 wide against a character's 0.3, overlaps a
		// character whose centre is less than 0.35 from it on both x and z.
		LevelTrigger trigger = Box("trigger", 1, 0.5f, 0, new Vector3(0.4f, 1, 0.4f), leverGroup).AddComponent<LevelTrigger>();
		trigger.Lev = lever;
		trigger.actSwi = Gui("lever button", 0.5f, 0.5f);
		return game;
	}

	static string Cubes()
	{
		return "male 1: cube " + GameObject.Find("male 1").GetComponent<Character>().currentCube
			+ ", female 1: cube " + GameObject.Find("female 1").GetComponent<Character>().currentCube;
	}

	// Steps frames until neither character moves any more.
	static void Settle()
	{
		Vector3 male = new Vector3(), female = new Vector3();
		// At most 600 frames, ten seconds of game time at Time's fixed 1/60 s step.
		for (int i = 0; i < 600; i++)
		{
			Engine.Frame();
			GameObject m = GameObject.Find("male 1"), f = GameObject.Find("female 1");
			// A character gone after a frame means the scene was torn down; Main decides what
			// follows.
			if (m == null || f == null)
				return;
			// The first three frames never count as still, so the zeroed start positions and any
			// first-frame settling do not end the wait; after that, both moving less than 0.001
			// between frames ends it.
			if (i > 2 && Vector3.Distance(male, m.transform.position) < 0.001f && Vector3.Distance(female, f.transform.position) < 0.001f)
				return;
			male = m.transform.position;
			female = f.transform.position;
		}
	}

	static void Main()
	{
		Engine.Clear(Level);
		GameManager game = Build();
		Settle();
		Console.WriteLine(Cubes());
		string key;
		while ((key = Console.ReadLine()) != null)
		{
			// Blank lines press nothing and step no frames.
			key = key.Trim();
			if (key.Length == 0)
				continue;
			Input.Press(key);
			Settle();
			// No male after settling means the level was left or reloaded.
			if (GameObject.Find("male 1") == null)
			{
				// A different scene index ends the run; the same index is a restart, which needs
				// the scene built again.
				if (Application.loadedLevel != Level)
				{
					Console.WriteLine("loaded level " + Application.loadedLevel);
					return;
				}
				Console.WriteLine("restart");
				game = Build();
				Settle();
			}
			Console.WriteLine(Cubes());
			// An active ResultGroup is the end of the level; a fail reports 0 stars whatever stars
			// holds, then the saved stars node for this level is printed.
			if (game.ResultGroup.activeSelf)
			{
				Console.WriteLine(game.getFail() ? "fail" : "clear");
				Console.WriteLine("stars: " + (game.getFail() ? 0 : game.stars));
				Console.WriteLine("saved: " + game.manager.GetNodeByIndex("stars", game.nowLevel()).InnerText);
				return;
			}
		}
	}
}
