// Stand-in for the Unity engine (UnityEngine): the components and assets that the scripts use. Nothing
// is drawn or heard: sounds go to the engine's log, and art is a blank placeholder with a name.
using System.Collections.Generic;

namespace UnityEngine {

	/// <summary>
	/// Draws an object with a material.
	/// </summary>
	public class Renderer : Component {
		public Material sharedMaterial;
		bool own;

		/// <summary>
		/// The renderer's own copy of its material, made on first read; setting it hands in a shared one.
		/// </summary>
		public Material material {
			get {
				if (!own) {
					sharedMaterial = sharedMaterial == null ? new Material () : new Material (sharedMaterial);
					own = true;
				}
				return sharedMaterial;
			}
			set {
				sharedMaterial = value;
				own = false;
			}
		}
	}

	/// <summary>
	/// A renderer that shows a sprite.
	/// </summary>
	public class SpriteRenderer : Renderer {
		public Sprite sprite;
	}

	/// <summary>
	/// A named colour for renderers.
	/// </summary>
	public class Material : Object {
		public Color color = new Color (1, 1, 1);

		public Material () {
		}

		public Material (Material source) {
			name = source.name;
			color = source.color;
		}
	}

	/// <summary>
	/// Plays an object's animations; here it only keeps the parameters that the scripts set.
	/// </summary>
	public class Animator : Behaviour {
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool> ();

		public void SetBool (string name, bool value) {
			bools[name] = value;
		}

		public bool GetBool (string name) => bools.GetValueOrDefault (name);
	}

	/// <summary>
	/// A body moved by forces and gravity in the engine's physics step; it has no shape.
	/// </summary>
	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public float gravityScale = 1f;
		public float mass = 1f;

		/// <summary>
		/// A force over one physics step: it changes the velocity by force / mass times the step.
		/// </summary>
		public void AddForce (Vector2 force) {
			velocity.x += force.x / mass * Engine.step;
			velocity.y += force.y / mass * Engine.step;
		}
	}

	/// <summary>
	/// Makes an object able to touch others: a trigger passes through, a solid one collides.
	/// </summary>
	public class Collider2D : Behaviour {
		public bool isTrigger;
	}

	/// <summary>
	/// What a solid contact reports: the other object.
	/// </summary>
	public class Collision2D {
		public Collision2D (GameObject other) {
			gameObject = other;
		}

		public GameObject gameObject { get; }
	}

	/// <summary>
	/// Plays sounds; each one is written to the engine's log.
	/// </summary>
	public class AudioSource : Component {
		public void PlayOneShot (AudioClip clip, float volumeScale = 1f) {
			Engine.Log ($"{gameObject.name} plays {clip?.name} ({volumeScale})");
		}
	}

	/// <summary>
	/// Text drawn on the screen by the engine every frame.
	/// </summary>
	public class GUIText : Behaviour {
		public string text = "";
		public int fontSize;
	}

	/// <summary>
	/// A sound asset: a blank placeholder with a name.
	/// </summary>
	public class AudioClip : Object {
	}

	/// <summary>
	/// A picture asset: a blank placeholder with a name.
	/// </summary>
	public class Sprite : Object {
	}

	/// <summary>
	/// A texture asset: a blank placeholder with a name.
	/// </summary>
	public class Texture2D : Object {
	}

	/// <summary>
	/// A font asset: a blank placeholder with a name.
	/// </summary>
	public class Font : Object {
	}
}
