// Stand-in for the Unity engine: only the API that the game's scripts and the host call. Objects
// live in one scene list; Engine runs the frames (Start, Update, Invoke, Destroy, scene loads).
// There is no physics and no rendering: the host sends triggers and shows state as text.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine.SceneManagement { }

namespace UnityEngine
{
	public static class Engine
	{
		public static List<GameObject> objects = new List<GameObject> ();
		public static System.Action[] scenes;
		public static int loaded, pending = -1;
		public static double time;
		static List<(MonoBehaviour b, string m, double at, float every)> invokes = new List<(MonoBehaviour, string, double, float)> ();
		static List<GameObject> destroyed = new List<GameObject> ();

		// Replaces the whole scene with scene n and runs its first frame, in which no time passes.
		public static void Load (int n)
		{
			objects.Clear (); invokes.Clear (); destroyed.Clear ();
			pending = -1; loaded = n;
			scenes [n] ();
			Step (0);
		}

		// One frame: new components start, the host's input is applied, active scripts update, due
		// invokes run, destroyed objects leave the scene, and a requested scene is loaded.
		public static void Step (float dt, System.Action input = null)
		{
			Time.deltaTime = dt * Time.timeScale;
			time += Time.deltaTime;
			var all = objects.SelectMany (o => o.components.OfType<MonoBehaviour> ()).ToList ();
			foreach (var b in all.Where (b => !b.started && b.gameObject.activeInHierarchy)) {
				b.started = true;
				Send (b, "Start");
			}
			input?.Invoke ();
			foreach (var b in all.Where (b => b.started && b.gameObject.activeInHierarchy))
				Send (b, "Update");
			foreach (var p in invokes.Where (p => p.at <= time + 1e-4).ToList ()) {
				invokes.Remove (p);
				if (p.every > 0) invokes.Add ((p.b, p.m, p.at + p.every, p.every));
				Send (p.b, p.m);
			}
			Input.down.Clear (); Input.touches.Clear ();
			foreach (var g in destroyed) {
				objects.RemoveAll (o => o == g || o.transform.IsChildOf (g.transform));
				g.transform.parent?.children.Remove (g.transform);
			}
			invokes.RemoveAll (p => !objects.Contains (p.b.gameObject));
			destroyed.Clear ();
			if (pending >= 0) Load (pending);
		}

		public static void Send (MonoBehaviour b, string method, params object[] args)
		{
			b.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke (b, args);
		}

		internal static void Schedule (MonoBehaviour b, string m, float delay, float every) { invokes.Add ((b, m, time + delay, every)); }
		internal static void Destroy (GameObject g) { destroyed.Add (g); }
	}

	public class Object
	{
		public string name;
		/// <summary>
		/// Only a GameObject is removed here, at the end of the frame; a component passed in is
		/// ignored, while Unity destroys that component.
		/// </summary>
		public static void Destroy (Object obj) { if (obj is GameObject g) Engine.Destroy (g); }
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public bool activeSelf = true;
		public Transform transform;
		public List<Component> components = new List<Component> ();

		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		/// <summary>
		/// Only the flag changes; unlike Unity, no OnEnable or OnDisable message is sent.
		/// </summary>
		public void SetActive (bool value) { activeSelf = value; }
		public T GetComponent<T> () { return components.OfType<T> ().FirstOrDefault (); }

		public T AddComponent<T> () where T : Component, new()
		{
			var c = new T { gameObject = this, name = name };
			components.Add (c);
			return c;
		}

		public static GameObject Find (string name) { return Engine.objects.FirstOrDefault (o => o.name == name && o.activeInHierarchy); }
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public T GetComponent<T> () { return gameObject.GetComponent<T> (); }
	}

	public class MonoBehaviour : Component
	{
		internal bool started;
		public void Invoke (string methodName, float time) { Engine.Schedule (this, methodName, time, 0); }
		public void InvokeRepeating (string methodName, float time, float repeatRate) { Engine.Schedule (this, methodName, time, repeatRate); }
		public static void print (object message) { System.Console.WriteLine (message); }
	}

	public class Transform : Component
	{
		public Vector3 position, eulerAngles;
		public Transform parent;
		public List<Transform> children = new List<Transform> ();

		/// <summary>
		/// Unlike Unity, the old parent keeps this transform among its children, and position stays
		/// independent of the parent's.
		/// </summary>
		public void SetParent (Transform p) { parent = p; p.children.Add (this); }
		public Transform GetChild (int index) { return children [index]; }
		public bool IsChildOf (Transform p) { return parent != null && (parent == p || parent.IsChildOf (p)); }
		/// <summary>
		/// Angles add up without wrapping, so 1000 degrees shows as 1000, while Unity reports
		/// eulerAngles within 0 to 360 and composes rotations as quaternions.
		/// </summary>
		public void Rotate (float x, float y, float z) { eulerAngles = eulerAngles + new Vector3 (x, y, z); }
		public void Rotate (Vector3 euler) { Rotate (euler.x, euler.y, euler.z); }
		public void Translate (Vector3 v) { position = position + Local (v); }
		public Vector3 forward => Local (Vector3.forward);

		// Turns a local direction by the rotation: about Z, then X, then Y, as Unity does.
		Vector3 Local (Vector3 v)
		{
			float r = (float)System.Math.PI / 180, x = eulerAngles.x * r, y = eulerAngles.y * r, z = eulerAngles.z * r;
			v = new Vector3 (v.x * Cos (z) - v.y * Sin (z), v.x * Sin (z) + v.y * Cos (z), v.z);
			v = new Vector3 (v.x, v.y * Cos (x) - v.z * Sin (x), v.y * Sin (x) + v.z * Cos (x));
			return new Vector3 (v.x * Cos (y) + v.z * Sin (y), v.y, v.z * Cos (y) - v.x * Sin (y));
		}
		static float Sin (float a) { return (float)System.Math.Sin (a); }
		static float Cos (float a) { return (float)System.Math.Cos (a); }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 up => new Vector3 (0, 1, 0);
		public static Vector3 forward => new Vector3 (0, 0, 1);
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
		public float magnitude => (float)System.Math.Sqrt (x * x + y * y + z * z);

		public static Vector3 MoveTowards (Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			var d = target - current;
			return d.magnitude <= maxDistanceDelta ? target : current + d * (maxDistanceDelta / d.magnitude);
		}

		public override string ToString () { return $"({x:F2}, {y:F2}, {z:F2})"; }
	}

	/// <summary>
	/// No physics runs here: velocity never moves the object, unlike a Unity Rigidbody.
	/// </summary>
	public class Rigidbody : Component { public Vector3 velocity; public float mass = 1; }
	public class Collider : Component { }

	public class Animator : Component
	{
		public SortedDictionary<string, int> integers = new SortedDictionary<string, int> ();
		public void SetInteger (string name, int value) { integers [name] = value; }
	}

	public class AudioSource : Component
	{
		public bool isPlaying;
		public void Play () { isPlaying = true; }
	}

	public static class AudioListener { public static bool pause; }

	public static class Time
	{
		public static float deltaTime, timeScale = 1;
	}

	public enum KeyCode { Escape, Space }
	public enum TouchPhase { Began, Moved, Ended }
	public struct Touch { public TouchPhase phase; public Vector3 deltaPosition; }

	// The host fills these: keys down and touches last one frame, held keys until released.
	public static class Input
	{
		public static HashSet<KeyCode> down = new HashSet<KeyCode> (), held = new HashSet<KeyCode> ();
		public static List<Touch> touches = new List<Touch> ();
		public static int touchCount => touches.Count;
		public static Touch GetTouch (int index) { return touches [index]; }
		public static bool GetKeyDown (KeyCode key) { return down.Contains (key); }
		public static bool GetKey (KeyCode key) { return held.Contains (key); }
	}

	public static class Random
	{
		static System.Random random = new System.Random ();
		public static int Range (int min, int max) { return random.Next (min, max); }
	}

	// Ints kept as key=value lines in a file in the working directory, read and written on each call.
	public static class PlayerPrefs
	{
		public const string file = "playerprefs.txt";

		public static SortedDictionary<string, int> All ()
		{
			var d = new SortedDictionary<string, int> ();
			if (File.Exists (file))
				foreach (var l in File.ReadAllLines (file).Where (l => l.Contains ('=')))
					d [l.Split ('=') [0]] = int.Parse (l.Split ('=') [1]);
			return d;
		}

		public static int GetInt (string key, int defaultValue = 0) { return All ().TryGetValue (key, out int v) ? v : defaultValue; }

		/// <summary>
		/// Each call rewrites the file at once, whereas Unity writes PlayerPrefs to disk on Save or
		/// at quit.
		/// </summary>
		public static void SetInt (string key, int value)
		{
			var d = All ();
			d [key] = value;
			File.WriteAllLines (file, d.Select (p => p.Key + "=" + p.Value));
		}
	}

	public static class Application
	{
		public static bool quitted;
		public static int loadedLevel => Engine.loaded;
		public static void LoadLevel (int index) { Engine.pending = index; }
		public static void OpenURL (string url) { System.Console.WriteLine ("open: " + url); }
		/// <summary>
		/// Only prints and sets the flag the host's loop checks, unlike Unity, which closes the
		/// player.
		/// </summary>
		public static void Quit () { System.Console.WriteLine ("quit"); quitted = true; }
	}
}

namespace UnityEngine.UI
{
	// The host runs onClick when a user clicks an active, interactable one.
	public class Selectable : Component { public bool interactable = true; public System.Action onClick; }
	public class Button : Selectable { }
	public class Toggle : Selectable { public bool isOn; }
	public class Text : Component { public string text = ""; }
}

namespace UnityEngine.EventSystems
{
	public class EventSystem
	{
		public static EventSystem current = new EventSystem ();
		public GameObject currentSelectedGameObject;
	}
}
