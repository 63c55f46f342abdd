// Stand-in for the Unity engine's API (UnityEngine, UnityEngine.UI, UnityEngine.Networking): only the
// members that src/ and the start call, on a plain frame loop (Engine). Unity itself is not here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.Networking {
}

namespace UnityEngine.UI {

	public class Text : Behaviour {
		public string text = "";
		public Color color = Color.white;
	}

	public class Image : Behaviour {
		public Sprite sprite;
	}
}

namespace UnityEngine {

	/// <summary>
	/// The frame loop: scene loads, Awake, Start, Update, Invoke and coroutines on the frame clock.
	/// </summary>
	public static class Engine {
		public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action> ();
		internal static readonly List<GameObject> objects = new List<GameObject> ();
		internal static readonly List<MonoBehaviour> fresh = new List<MonoBehaviour> ();
		static readonly List<(MonoBehaviour owner, double due, Action run)> timers = new List<(MonoBehaviour, double, Action)> ();
		internal static string pending;
		static double time;

		public static void Frame () {
			if (pending != null) {
				foreach (var root in objects.Where (o => o.transform.parent == null && !o.kept).ToList ()) {
					// Destroy acts at once here, while Unity waits until the end of the frame;
					// here it also casts to GameObject, so passing a component throws, which Unity
					// allows.
					Object.Destroy (root);
				}
				Console.WriteLine ("scene: " + pending);
				var build = scenes [pending];
				pending = null;
				build ();
			}
			while (fresh.Count > 0) {
				var script = fresh [0];
				fresh.RemoveAt (0);
				// Awake runs at the start of the next Frame here, while Unity calls it inside
				// AddComponent.
				if (Alive (script)) Call (script, "Awake");
			}
			time += Time.deltaTime;
			foreach (var script in objects.SelectMany (o => o.components.OfType<MonoBehaviour> ()).ToList ()) {
				if (!Alive (script) || !script.enabled || !script.gameObject.activeInHierarchy) continue;
				if (!script.started) {
					script.started = true;
					Call (script, "Start");
				}
				Call (script, "Update");
			}
			foreach (var timer in timers.Where (t => t.due <= time + 1e-6).ToList ()) {
				timers.Remove (timer);
				if (Alive (timer.owner)) timer.run ();
			}
		}

		static bool Alive (MonoBehaviour script) {
			return script.gameObject != null && !script.gameObject.destroyed;
		}

		internal static void Later (MonoBehaviour owner, float delay, Action run) {
			timers.Add ((owner, time + delay, run));
		}

		internal static void Step (MonoBehaviour owner, IEnumerator routine) {
			Guard (owner.GetType ().Name + " coroutine", () => {
				if (routine.MoveNext ()) {
					var wait = routine.Current as WaitForSeconds;
					Later (owner, wait == null ? 0 : wait.seconds, () => Step (owner, routine));
				}
			});
		}

		/// <summary>
		/// Calls a script's message by name, private or public; an exception ends this call only.
		/// </summary>
		internal static void Call (MonoBehaviour script, string name, object value = null) {
			var method = script.GetType ().GetMethod (name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null) {
				Guard (script.GetType ().Name + "." + name, () => method.Invoke (script, method.GetParameters ().Length == 0 ? null : new [] { value }));
			}
		}

		static void Guard (string where, Action run) {
			try {
				run ();
			} catch (Exception e) {
				if (e is TargetInvocationException) e = e.InnerException;
				Console.WriteLine ("exception in " + where + ": " + e.GetType ().Name + ": " + e.Message);
			}
		}
	}

	public class Object {
		public string name { get; set; }

		public static void Destroy (Object obj) {
			var target = (GameObject)obj;
			target.transform.parent = null;
			target.Kill ();
		}

		public static void DontDestroyOnLoad (Object target) {
			((GameObject)target).kept = true;
		}

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			// Unlike Unity, the copy is an empty object with only the name and position; rotation
			// is ignored and no components or children are copied.
			var copy = new GameObject (original.name + "(Clone)");
			copy.transform.position = position;
			return copy;
		}
	}

	public class GameObject : Object {
		internal readonly List<Component> components = new List<Component> ();
		internal bool destroyed, kept;
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; }

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value) {
			// Unlike Unity, setting this fires no OnEnable or OnDisable.
			activeSelf = value;
		}

		public T GetComponent<T> () where T : Component {
			return components.OfType<T> ().FirstOrDefault ();
		}

		public T AddComponent<T> () where T : Component, new () {
			var component = new T { gameObject = this };
			components.Add (component);
			if (component is MonoBehaviour script) Engine.fresh.Add (script);
			return component;
		}

		public void SendMessage (string methodName, object value) {
			foreach (var script in components.OfType<MonoBehaviour> ().ToList ()) {
				if (!destroyed) Engine.Call (script, methodName, value);
			}
		}

		public static GameObject Find (string name) {
			return Engine.objects.FirstOrDefault (o => o.name == name && o.activeInHierarchy);
		}

		internal void Kill () {
			destroyed = true;
			Engine.objects.Remove (this);
			foreach (var child in transform.children) child.gameObject.Kill ();
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }

		public Transform transform {
			get { return gameObject.transform; }
		}

		public T GetComponent<T> () where T : Component {
			return gameObject.GetComponent<T> ();
		}
	}

	public class Transform : Component {
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform> ();
		/// <summary>
		/// These are plain fields here, so a parent's position and rotation never combine with a
		/// child's, as Unity's world-space values would.
		/// </summary>
		public Vector3 position;
		public Vector3 eulerAngles;

		public Transform parent {
			get { return parentTransform; }
			set {
				parentTransform?.children.Remove (this);
				parentTransform = value;
				value?.children.Add (this);
			}
		}

		public Transform GetChild (int index) {
			return children [index];
		}

		public void Rotate (float xAngle, float yAngle, float zAngle) {
			eulerAngles = new Vector3 (Wrap (eulerAngles.x + xAngle), Wrap (eulerAngles.y + yAngle), Wrap (eulerAngles.z + zAngle));
		}

		static float Wrap (float angle) {
			return (angle % 360 + 360) % 360;
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		public void Invoke (string methodName, float time) {
			Engine.Later (this, time, () => Engine.Call (this, methodName));
		}

		public void StartCoroutine (IEnumerator routine) {
			Engine.Step (this, routine);
		}
	}

	public class Rigidbody : Component {
		public Vector3 velocity;
	}

	public class MeshRenderer : Behaviour {
		public Material material;
	}

	public class SphereCollider : Behaviour {
	}

	public class Camera : Behaviour {
		public static Camera main {
			get { return Engine.objects.Where (o => o.activeInHierarchy).Select (o => o.GetComponent<Camera> ()).FirstOrDefault (c => c != null); }
		}
	}

	public class AudioSource : Behaviour {
		public bool isPlaying { get; private set; }

		public void Play () {
			// isPlaying stays true until Stop here, while in Unity it turns false when the clip
			// ends.
			isPlaying = true;
			Console.WriteLine ("sound: " + gameObject.name + " played");
		}

		public void Stop () {
			if (isPlaying) Console.WriteLine ("sound: " + gameObject.name + " stopped");
			isPlaying = false;
		}
	}

	public class Material : Object {
		public Color color;
	}

	public class Sprite : Object {
	}

	public class Collision {
		public GameObject gameObject;
	}

	public class WaitForSeconds {
		internal readonly float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}

	public struct Color {
		public float r, g, b, a;
		public static readonly Color white = new Color (1, 1, 1);

		public Color (float r, float g, float b, float a = 1) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public override string ToString () {
			return $"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})";
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public override string ToString () {
			return $"({x:F2}, {y:F2}, {z:F2})";
		}
	}

	public struct Quaternion {
		public static readonly Quaternion identity = new Quaternion ();
	}

	public static class Random {
		static readonly System.Random source = new System.Random ();

		public static int Range (int min, int max) {
			return source.Next (min, max);
		}
	}

	public static class Application {
		public static readonly RuntimePlatform platform = RuntimePlatform.Android;
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

		public static void LoadLevel (string name) {
			Engine.pending = name;
		}

		public static void OpenURL (string url) {
			Console.WriteLine ("link opened: " + url);
		}

		public static void Quit () {
			Console.WriteLine ("quit");
			Environment.Exit (0);
		}
	}

	public static class PlayerPrefs {
		/// <summary>
		/// Values live only in this process's memory here, while Unity keeps them across runs.
		/// </summary>
		static readonly Dictionary<string, int> values = new Dictionary<string, int> ();

		public static int GetInt (string key) {
			return values.GetValueOrDefault (key);
		}

		public static void SetInt (string key, int value) {
			values [key] = value;
		}
	}

	public static class Debug {
		public static void Log (object message) {
			Console.WriteLine ("log: " + message);
		}
	}

	public static class Input {
		public static Touch[] touches = new Touch [0];

		public static int touchCount {
			get { return touches.Length; }
		}

		public static Touch GetTouch (int index) {
			return touches [index];
		}
	}

	public struct Touch {
		public TouchPhase phase;
		public Vector3 position;
	}

	public static class Screen {
		public const int width = 720;
	}

	public static class Time {
		/// <summary>
		/// The step is fixed here, while Unity's deltaTime varies from frame to frame.
		/// </summary>
		public const float deltaTime = 0.02f;
	}

	public enum TouchPhase { Began }
	public enum TextAnchor { LowerCenter }
	public enum RuntimePlatform { Android, OSXEditor }
	public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }
}
