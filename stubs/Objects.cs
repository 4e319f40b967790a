// Stand-in for Unity 4's objects and components (Object, GameObject, Component, Transform, MonoBehaviour and
// the built-in components the scripts use). It keeps what the scripts set and answers from it; it draws nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b))
				return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object o) { return o is Object ? this == (Object)o : o == null && IsNull(this); }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

		public static void Destroy(Object obj) { Destroy(obj, 0); }
		public static void Destroy(Object obj, float t) { Engine.destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t)); }

		/// <summary>
		/// Only a GameObject can be copied in this stub; Unity also instantiates components and
		/// other assets, where this throws.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original as GameObject;
			if (source == null)
				throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject copy = source.Copy(null);
			Vector3 shift = position - source.transform.position;
			foreach (GameObject g in copy.Tree())
				g.transform.position = g.transform.position + shift;
			// Only the root takes the new rotation; its children are shifted but not turned with
			// it, where in Unity they would turn with the root.
			copy.transform.rotation = rotation;
			return copy;
		}

		internal Object Clone() { return (Object)MemberwiseClone(); }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		bool self = true;
		public string tag = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			Attach(new Transform());
			Engine.objects.Add(this);
		}
		GameObject(bool unlisted) { }

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return (Transform)components[0]; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }

		public bool activeSelf { get { return self; } }
		internal bool active { get { return self && !destroyed && (transform.parent == null || transform.parent.gameObject.active); } }
		/// <summary>
		/// Only the flag changes here; Unity also calls OnEnable or OnDisable on the object's
		/// scripts.
		/// </summary>
		public void SetActive(bool value) { self = value; }

		public static GameObject Find(string name)
		{
			if (!name.Contains("/"))
				return Engine.objects.FirstOrDefault(g => g.name == name && g.active);
			string[] path = name.Trim('/').Split('/');
			foreach (GameObject root in Engine.objects.Where(g => g.transform.parent == null && g.name == path[0]).ToList())
			{
				Transform t = root.transform;
				for (int i = 1; t != null && i < path.Length; i++)
					t = t.FindChild(path[i]);
				if (t != null && t.gameObject.active)
					return t.gameObject;
			}
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Engine.objects.Where(g => g.tag == tag && g.active).ToArray();
		}

		public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }

		public T AddComponent<T>() where T : Component { return (T)Add(typeof(T)); }

		public Component AddComponent(string className)
		{
			Type type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(className)).FirstOrDefault(t => t != null && typeof(Component).IsAssignableFrom(t));
			return type == null ? null : Add(type);
		}

		Component Add(Type type)
		{
			// Unity runs the new script's Awake inside AddComponent; in this stub AddComponent
			// calls no script method.
			Component c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			return c;
		}

		void Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
		}

		public void SendMessage(string methodName)
		{
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
				Engine.Send(b, methodName, null);
		}

		internal IEnumerable<GameObject> Tree()
		{
			yield return this;
			foreach (Transform child in transform.children.ToList())
				foreach (GameObject g in child.gameObject.Tree())
					yield return g;
		}

		// A copy of this object, its components and its children, each copy pointing at its own object.
		internal GameObject Copy(Transform parent)
		{
			GameObject copy = new GameObject(true) { name = name, tag = tag, self = self };
			foreach (Component c in components)
			{
				// Every field is copied as it stands, private ones too, and references to objects
				// inside the copied tree still point at the originals; Unity copies serialized
				// fields and remaps such references to the copies.
				Component cc = (Component)c.Clone();
				cc.Copied();
				copy.Attach(cc);
			}
			Engine.objects.Add(copy);
			copy.transform.parent = parent;
			foreach (Transform child in transform.children)
				child.gameObject.Copy(copy.transform);
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }

		public T GetComponentInChildren<T>() where T : Component
		{
			return gameObject.Tree().Where(g => g.active).Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null);
		}

		internal virtual void Copied() { }
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public void StartCoroutine(IEnumerator routine) { Engine.StartCoroutine(this, routine); }

		internal override void Copied() { awoken = started = false; }
	}

	public class Transform : Component, IEnumerable
	{
		internal List<Transform> children = new List<Transform>();
		Transform parentTransform;

		internal Transform() { }
		internal override void Copied() { children = new List<Transform>(); parentTransform = null; }

		// World values: parents here do not move.
		public Vector3 position { get; set; }
		public Quaternion rotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);
		public Quaternion localRotation { get { return rotation; } set { rotation = value; } }
		public Vector3 localEulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value.x, value.y, value.z); } }
		public Vector3 forward { get { return rotation * new Vector3(0, 0, 1); } }

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				if (parentTransform != null)
					parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null)
					value.children.Add(this);
			}
		}

		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				t = t.children.FirstOrDefault(c => c.gameObject.name == part);
				if (t == null)
					return null;
			}
			return t;
		}
		public Transform FindChild(string name) { return Find(name); }

		public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }

		public void LookAt(Transform target)
		{
			Vector3 d = (target.position - position).normalized;
			float yaw = (float)(Math.Atan2(d.x, d.z) * 180 / Math.PI);
			float pitch = (float)(-Math.Asin(Math.Clamp(d.y, -1f, 1f)) * 180 / Math.PI);
			rotation = Quaternion.Euler(pitch, yaw, 0);
		}

		public void Rotate(float xAngle, float yAngle, float zAngle) { rotation = Quaternion.Mul(rotation, Quaternion.Euler(xAngle, yAngle, zAngle)); }
		public void Rotate(Vector3 axis, float angle) { rotation = Quaternion.Mul(rotation, Quaternion.AngleAxis(angle, axis)); }

		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
	}

	// A box centred on the object's position, of the size of its localScale.
	public class Collider : Component
	{
		internal bool Overlaps(Collider other)
		{
			Vector3 a = transform.position, b = other.transform.position, sa = transform.localScale, sb = other.transform.localScale;
			return Math.Abs(a.x - b.x) < (Math.Abs(sa.x) + Math.Abs(sb.x)) / 2
				&& Math.Abs(a.y - b.y) < (Math.Abs(sa.y) + Math.Abs(sb.y)) / 2
				&& Math.Abs(a.z - b.z) < (Math.Abs(sa.z) + Math.Abs(sb.z)) / 2;
		}
	}

	public class Material
	{
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		public Color color = Color.white;
		public Texture mainTexture { get { return textures.GetValueOrDefault("_MainTex"); } set { textures["_MainTex"] = value; } }
		public void SetTexture(string propertyName, Texture texture) { textures[propertyName] = texture; }
		internal Material Copy() { Material m = new Material { color = color }; foreach (var t in textures) m.textures[t.Key] = t.Value; return m; }
	}

	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
		public Material material { get; set; } = new Material();
		internal override void Copied() { material = material.Copy(); }
	}

	// Keeps the clip now playing and a queue; the stand-in plays no time, so a clip plays until another replaces it.
	public class Animation : Behaviour
	{
		public AnimationClip clip;
		string playing;
		Queue<string> queue = new Queue<string>();
		internal override void Copied() { queue = new Queue<string>(queue); }

		public bool isPlaying { get { return playing != null; } }
		public bool IsPlaying(string name) { return playing == name; }
		/// <summary>
		/// Any name plays and returns true here; Unity returns false when the clip does not exist.
		/// </summary>
		public bool Play(string animation) { queue.Clear(); playing = animation; return true; }
		public void CrossFade(string animation) { Play(animation); }
		public void CrossFadeQueued(string animation)
		{
			if (playing == null)
				playing = animation;
			else
				queue.Enqueue(animation);
		}
	}

	// Keeps what it was told; no sound is made.
	public class AudioSource : Behaviour
	{
		public float volume = 1;
		public bool loop;
		public AudioClip clip;
		public bool isPlaying { get; private set; }
		public AudioClip lastOneShot { get; private set; }

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip) { lastOneShot = clip; }
	}

	public class AudioClip : Object { public AudioClip(string name) { this.name = name; } }
	public class Texture : Object { public Texture(string name) { this.name = name; } }
	public class Texture2D : Texture { public Texture2D(string name) : base(name) { } }
	public class AnimationClip : Object { public float length; public AnimationClip(string name, float length) { this.name = name; this.length = length; } }

	public class GUITexture : Behaviour
	{
		public Texture texture;
		public Rect pixelInset;

		public bool HitTest(Vector3 screenPosition)
		{
			Vector3 p = transform.position;
			return new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height).Contains(screenPosition);
		}
	}

	public class Camera : Behaviour
	{
		public static Camera main
		{
			get { return Engine.objects.Where(g => g.active && g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
		}

		// A plain perspective projection with a 60 degree vertical view.
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Quaternion r = transform.rotation;
			Vector3 p = new Quaternion(-r.x, -r.y, -r.z, r.w) * (position - transform.position);
			float f = (float)(1 / Math.Tan(Math.PI / 6));
			return new Vector3(Screen.width / 2f + p.x / p.z * f * Screen.height / 2f, Screen.height / 2f + p.y / p.z * f * Screen.height / 2f, p.z);
		}
	}
}
