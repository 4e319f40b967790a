// Stand-in for Unity 4's runtime services (Physics, Input, Time, Screen, Application, WWW, Resources, Debug, GUI):
// real box tests and file reads; input, screen size and the two data paths are set by the host.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Physics
	{
		// The nearest collider box of an active object that the ray meets within the distance; a box holding the origin is passed over.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			Vector3 d = direction.normalized;
			float best = distance;
			foreach (Collider c in Engine.objects.Where(g => g.active).SelectMany(g => g.components.OfType<Collider>()))
			{
				float t;
				if (Enter(origin, d, c, out t) && t <= best)
				{
					best = t;
					hitInfo.collider = c;
				}
			}
			return hitInfo.collider != null;
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray.origin, ray.direction, out hitInfo, float.PositiveInfinity); }

		static bool Enter(Vector3 o, Vector3 d, Collider c, out float near)
		{
			Vector3 p = c.transform.position, s = c.transform.localScale;
			float[] origin = { o.x, o.y, o.z }, dir = { d.x, d.y, d.z }, centre = { p.x, p.y, p.z }, half = { Math.Abs(s.x) / 2, Math.Abs(s.y) / 2, Math.Abs(s.z) / 2 };
			near = float.NegativeInfinity;
			float far = float.PositiveInfinity;
			bool inside = true;
			for (int i = 0; i < 3; i++)
			{
				float lo = centre[i] - half[i] - origin[i], hi = centre[i] + half[i] - origin[i];
				inside &= lo < 0 && hi > 0;
				if (dir[i] == 0)
				{
					if (lo > 0 || hi < 0)
						return false;
					continue;
				}
				float t1 = lo / dir[i], t2 = hi / dir[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			return !inside && near <= far && near >= 0;
		}
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
		public Vector2 deltaPosition;
	}

	public enum KeyCode { A, E, Q, R, W, Keypad0, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9 }

	// A key pressed for a frame is down, held and up in that frame; touches last one frame.
	public static class Input
	{
		static readonly HashSet<string> keys = new HashSet<string>();
		static Touch[] current = new Touch[0];

		public static Touch[] touches { get { return current; } }
		public static bool anyKey { get { return keys.Count > 0; } }
		public static bool GetKey(string name) { return keys.Contains(name); }
		public static bool GetKeyUp(string name) { return keys.Contains(name); }
		public static bool GetKeyUp(KeyCode key) { return keys.Contains(key.ToString().ToLowerInvariant()); }
		public static bool GetKeyDown(KeyCode key) { return GetKeyUp(key); }

		// HOST: press a key for the next frame, and set the next frame's touches.
		public static void Press(string name) { keys.Add(name); }
		public static void SetTouches(params Touch[] frameTouches) { current = frameTouches; }

		internal static void Clear() { keys.Clear(); current = new Touch[0]; }
	}

	public static class Time
	{
		public static float deltaTime { get { return 1f / 60; } }
		public static float time { get { return Engine.frame / 60f; } }
	}

	public static class Screen
	{
		public static int width { get; set; } = 800;
		public static int height { get; set; } = 480;
	}

	public static class Application
	{
		static string persistent, streaming;

		public static int loadedLevel { get; internal set; }
		public static int targetFrameRate { get; set; }
		// HOST: whether a script asked to quit.
		public static bool hasQuit { get; internal set; }

		public static void LoadLevel(int index) { Engine.levelToLoad = index; }
		public static void Quit() { hasQuit = true; }

		public static string persistentDataPath
		{
			get { return Directory.CreateDirectory(persistent ?? Path.Combine(Path.GetTempPath(), "ELREMEX-Revenge")).FullName; }
			set { persistent = value; }
		}

		public static string streamingAssetsPath
		{
			get { return streaming ?? Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); }
			set { streaming = value; }
		}
	}

	public class WWW
	{
		readonly byte[] data;

		public WWW(string url)
		{
			string path = url.StartsWith("file://") ? url.Substring(7) : url;
			data = File.Exists(path) ? File.ReadAllBytes(path) : new byte[0];
		}

		public bool isDone { get { return true; } }
		public byte[] bytes { get { return data; } }
	}

	public static class Resources
	{
		internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

		public static Object Load(string path) { return assets.GetValueOrDefault(path); }

		// HOST: an object built as a prefab; it leaves the scene and is only copied into it.
		public static void Register(string name, Object asset)
		{
			GameObject g = asset as GameObject;
			if (g != null)
				foreach (GameObject part in g.Tree())
					Engine.objects.Remove(part);
			assets[name] = asset;
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class GUI
	{
		// True when a touch ended this frame inside the rect (GUI rects count y from the top).
		public static bool Button(Rect position, string text)
		{
			return Input.touches.Any(t => t.phase == TouchPhase.Ended && position.Contains(new Vector3(t.position.x, Screen.height - t.position.y)));
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}
