// Stand-in for the Unity engine (UnityEngine): its player loop, time, input, screen and scene loading.
// Engine is the stand-in's own runtime, not a type of the engine's API: it runs frames, sends the
// scripts' messages, keeps the Invoke and Destroy timers, loads scenes through the host's builder and
// keeps a log of what a player would hear or see happen.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	/// <summary>
	/// Runs the scene one frame at a time and keeps what the host reads: the log and the last GUI pass.
	/// </summary>
	public static class Engine {
		/// <summary>
		/// Seconds of game time in a frame at time scale 1; also the physics step.
		/// </summary>
		public const float step = (float)frame;
		const double frame = 0.02;

		public static readonly List<GameObject> objects = new List<GameObject> ();
		public static readonly List<string> log = new List<string> ();
		public static readonly List<string> screen = new List<string> ();
		public static Action<int> sceneBuilder;
		public static string click;
		public static bool tap, quit;
		internal static int? level;

		static double clock;
		static readonly List<Call> calls = new List<Call> ();
		static readonly Dictionary<GameObject, float> doomed = new Dictionary<GameObject, float> ();
		static readonly List<(GameObject, GameObject)> contacts = new List<(GameObject, GameObject)> ();

		/// <summary>
		/// A pending Invoke; a rate below 0 means once.
		/// </summary>
		class Call {
			public MonoBehaviour target;
			public string method;
			public float due, rate;
		}

		/// <summary>
		/// Starts over from time 0 with an empty scene and log.
		/// </summary>
		public static void Reset () {
			objects.Clear ();
			log.Clear ();
			screen.Clear ();
			calls.Clear ();
			doomed.Clear ();
			contacts.Clear ();
			Time.time = 0;
			clock = 0;
			Time.timeScale = 1;
			click = null;
			tap = quit = false;
			level = null;
		}

		public static void Log (string text) {
			log.Add ($"[{Time.time:0.00}] {text}");
		}

		/// <summary>
		/// Replaces the scene with the one the host builds for index, then wakes its active objects.
		/// </summary>
		public static void Load (int index) {
			objects.Clear ();
			calls.Clear ();
			doomed.Clear ();
			contacts.Clear ();
			level = null;
			sceneBuilder (index);
			foreach (GameObject o in objects.Where (o => o.activeSelf).ToList ()) {
				Wake (o);
			}
		}

		/// <summary>
		/// Makes a and b touch in the next physics step.
		/// </summary>
		public static void Touch (GameObject a, GameObject b) {
			contacts.Add ((a, b));
		}

		/// <summary>
		/// One frame: Start, FixedUpdate and physics (not while time stands), Update, due Invokes,
		/// OnGUI, then due Destroys and a pending scene load.
		/// </summary>
		public static void Frame () {
			Time.deltaTime = step * Time.timeScale;
			clock += frame * Time.timeScale;
			Time.time = (float)clock;
			foreach (MonoBehaviour b in Behaviours ().Where (b => Live (b) && !b.started)) {
				b.started = true;
				Send (b, "Start");
			}
			if (Time.timeScale > 0) {
				SendAll ("FixedUpdate");
				foreach (Rigidbody2D r in objects.Where (o => o.activeSelf).Select (o => o.GetComponent<Rigidbody2D> ()).Where (r => r != null)) {
					r.velocity.y -= 9.81f * r.gravityScale * step;
					r.transform.position += new Vector3 (r.velocity.x, r.velocity.y, 0) * step;
				}
				foreach ((GameObject a, GameObject b) in contacts.ToList ()) {
					Contact (a, b);
				}
				contacts.Clear ();
			}
			SendAll ("Update");
			foreach (Call c in calls.Where (c => c.due <= Time.time).OrderBy (c => c.due).ToList ()) {
				if (c.rate < 0) {
					calls.Remove (c);
				} else {
					c.due += c.rate;
				}
				if (Live (c.target)) {
					Send (c.target, c.method);
				}
			}
			screen.Clear ();
			SendAll ("OnGUI");
			screen.AddRange (objects.Where (o => o.activeSelf).Select (o => o.GetComponent<GUIText> ()?.text).Where (t => !string.IsNullOrEmpty (t)));
			if (click != null) {
				Log ("no button " + click + " on the screen");
				click = null;
			}
			tap = false;
			foreach (GameObject o in doomed.Where (d => d.Value <= Time.time).Select (d => d.Key).ToList ()) {
				doomed.Remove (o);
				objects.Remove (o);
				calls.RemoveAll (c => c.target.gameObject == o);
				Log ("Destroy " + o.name);
			}
			if (level is int index) {
				Load (index);
			}
		}

		internal static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			GameObject from = original as GameObject ?? ((Component)original).gameObject;
			GameObject copy = new GameObject (from.name + "(Clone)") { tag = from.tag, layer = from.layer };
			copy.transform.localScale = from.transform.localScale;
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			copy.components.AddRange (from.components.Skip (1).Select (c => c.CopyTo (copy)));
			Log ("Instantiate " + from.name);
			Wake (copy);
			return original is GameObject ? copy : copy.components[from.components.IndexOf ((Component)original)];
		}

		/// <summary>
		/// Of several Destroys of one object, the earliest holds.
		/// </summary>
		internal static void Destroy (GameObject o, float t) {
			float due = Time.time + t;
			if (!doomed.TryGetValue (o, out float before) || due < before) {
				doomed[o] = due;
			}
		}

		internal static void Schedule (MonoBehaviour target, string method, float time, float rate) {
			calls.Add (new Call { target = target, method = method, due = Time.time + time, rate = rate });
		}

		/// <summary>
		/// Awake the first time, then OnEnable, for each behaviour of an object that becomes active.
		/// </summary>
		internal static void Wake (GameObject o) {
			foreach (MonoBehaviour b in o.GetComponents<MonoBehaviour> ()) {
				if (!b.awake) {
					b.awake = true;
					Send (b, "Awake");
				}
				if (b.enabled) {
					Send (b, "OnEnable");
				}
			}
		}

		/// <summary>
		/// A button is drawn as its text in brackets; it reports the host's click of that text once.
		/// </summary>
		internal static bool Button (string text) {
			screen.Add ("[" + text + "]");
			if (click != text) {
				return false;
			}
			click = null;
			return true;
		}

		/// <summary>
		/// A contact reaches nothing if either side has no enabled collider or is out of the scene;
		/// else both sides get OnTriggerEnter2D when either is a trigger, and OnCollisionEnter2D if not.
		/// </summary>
		static void Contact (GameObject a, GameObject b) {
			Collider2D ca = a.GetComponent<Collider2D> (), cb = b.GetComponent<Collider2D> ();
			if (ca == null || cb == null || !ca.enabled || !cb.enabled || !a.activeSelf || !b.activeSelf || !objects.Contains (a) || !objects.Contains (b)) {
				return;
			}
			bool trigger = ca.isTrigger || cb.isTrigger;
			foreach (MonoBehaviour m in a.GetComponents<MonoBehaviour> ()) {
				Send (m, trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D", trigger ? cb : new Collision2D (b));
			}
			foreach (MonoBehaviour m in b.GetComponents<MonoBehaviour> ()) {
				Send (m, trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D", trigger ? ca : new Collision2D (a));
			}
		}

		static bool Live (MonoBehaviour b) => b.enabled && b.gameObject.activeSelf && objects.Contains (b.gameObject);

		static List<MonoBehaviour> Behaviours () => objects.SelectMany (o => o.GetComponents<MonoBehaviour> ()).ToList ();

		static void SendAll (string message) {
			foreach (MonoBehaviour b in Behaviours ().Where (Live)) {
				Send (b, message);
			}
		}

		/// <summary>
		/// Calls a script's message method, public or not, if it has one. An exception is logged and
		/// the frame goes on, as in the engine.
		/// </summary>
		static void Send (MonoBehaviour target, string message, params object[] args) {
			MethodInfo method = target.GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			try {
				method?.Invoke (target, args);
			} catch (TargetInvocationException e) {
				Log ($"{e.InnerException.GetType ().Name} in {target.GetType ().Name}.{message}: {e.InnerException.Message}");
			}
		}
	}

	/// <summary>
	/// Game time, which stands while timeScale is 0.
	/// </summary>
	public static class Time {
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float timeScale { get; set; } = 1;
	}

	/// <summary>
	/// A phone-sized screen.
	/// </summary>
	public static class Screen {
		public static int width => 800;
		public static int height => 480;
	}

	/// <summary>
	/// The host's tap is Space and a touch, on the one frame after it.
	/// </summary>
	public static class Input {
		public static bool GetKeyDown (KeyCode key) => key == KeyCode.Space && Engine.tap;

		public static bool GetMouseButtonDown (int button) => button == 0 && Engine.tap;
	}

	/// <summary>
	/// Keys of the keyboard.
	/// </summary>
	public enum KeyCode {
		Space
	}

	/// <summary>
	/// Scene loads and quitting, both written to the log.
	/// </summary>
	public static class Application {
		/// <summary>
		/// Loads the scene of that build index at the end of the frame.
		/// </summary>
		public static void LoadLevel (int index) {
			Engine.Log ("LoadLevel " + index);
			Engine.level = index;
		}

		public static void Quit () {
			Engine.Log ("Quit");
			Engine.quit = true;
		}
	}
}
