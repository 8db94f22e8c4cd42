// Stand-in for the Unity engine (UnityEngine): objects, components and behaviours, with only the
// members that the scripts and the host use. Engine.cs runs them.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	/// <summary>
	/// Anything the engine keeps by name: objects, components and assets.
	/// </summary>
	public class Object {
		public string name;

		/// <summary>
		/// Copies the original's object and components into the scene at the given place and returns
		/// the copy of what it was given.
		/// </summary>
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			return Engine.Instantiate (original, position, rotation);
		}

		/// <summary>
		/// Takes the object out of the scene t seconds from now.
		/// </summary>
		public static void Destroy (Object obj, float t = 0f) {
			Engine.Destroy ((GameObject)obj, t);
		}
	}

	/// <summary>
	/// A thing in the scene: a name, a tag, a layer and its components, the first of them its Transform.
	/// A new one is part of the scene.
	/// </summary>
	public class GameObject : Object {
		public string tag = "Untagged";
		public int layer;
		internal readonly List<Component> components = new List<Component> ();

		public GameObject (string name) {
			this.name = name;
			AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		public bool activeSelf { get; private set; } = true;

		public Transform transform => (Transform)components[0];

		public T AddComponent<T> () where T : Component, new() {
			T component = new T { gameObject = this };
			components.Add (component);
			return component;
		}

		public T GetComponent<T> () where T : Component => components.OfType<T> ().FirstOrDefault ();

		public T[] GetComponents<T> () where T : Component => components.OfType<T> ().ToArray ();

		/// <summary>
		/// An object of the scene that turns active wakes its behaviours.
		/// </summary>
		public void SetActive (bool value) {
			bool waking = value && !activeSelf && Engine.objects.Contains (this);
			activeSelf = value;
			if (waking) {
				Engine.Wake (this);
			}
		}

		public static GameObject Find (string name) => Engine.objects.Find (o => o.activeSelf && o.name == name);

		public static GameObject FindGameObjectWithTag (string tag) => Engine.objects.Find (o => o.activeSelf && o.tag == tag);

		public static GameObject[] FindGameObjectsWithTag (string tag) => Engine.objects.FindAll (o => o.activeSelf && o.tag == tag).ToArray ();
	}

	/// <summary>
	/// A part of a GameObject.
	/// </summary>
	public class Component : Object {
		public GameObject gameObject { get; internal set; }

		public Transform transform => gameObject.transform;

		public T GetComponent<T> () where T : Component => gameObject.GetComponent<T> ();

		internal Component CopyTo (GameObject owner) {
			Component copy = (Component)MemberwiseClone ();
			copy.gameObject = owner;
			return copy;
		}
	}

	/// <summary>
	/// Where an object is. There are no parents: every position is the world's.
	/// </summary>
	public class Transform : Component {
		public Vector3 position;
		public Vector3 localScale = new Vector3 (1, 1, 1);
		public Quaternion rotation;
	}

	/// <summary>
	/// A component that can be turned off.
	/// </summary>
	public class Behaviour : Component {
		public bool enabled = true;
	}

	/// <summary>
	/// The base of every script. The engine finds its message methods by name.
	/// </summary>
	public class MonoBehaviour : Behaviour {
		internal bool awake, started;

		/// <summary>
		/// Calls the named method after time seconds of game time.
		/// </summary>
		public void Invoke (string methodName, float time) {
			Engine.Schedule (this, methodName, time, -1);
		}

		/// <summary>
		/// Calls the named method after time seconds, then every repeatRate seconds.
		/// </summary>
		public void InvokeRepeating (string methodName, float time, float repeatRate) {
			Engine.Schedule (this, methodName, time, repeatRate);
		}
	}
}
