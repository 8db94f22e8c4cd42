// Stand-in for the Unity engine (UnityEngine): immediate-mode GUI, recorded as text. Each OnGUI pass
// writes what it draws to Engine.screen, and a button reports the host's click once.

namespace UnityEngine {

	/// <summary>
	/// Labels and buttons, drawn as lines of text.
	/// </summary>
	public static class GUI {
		public static void Label (Rect position, string text, GUIStyle style) {
			Engine.screen.Add (text);
		}

		public static bool Button (Rect position, string text, GUIStyle style) => Engine.Button (text);

		/// <summary>
		/// A picture button, clicked by its texture's name.
		/// </summary>
		public static bool Button (Rect position, Texture2D image) => Engine.Button (image.name);
	}

	/// <summary>
	/// Automatic layout; nothing is laid out, so its groups do nothing.
	/// </summary>
	public static class GUILayout {
		public static void BeginVertical () {
		}

		public static void EndVertical () {
		}
	}

	/// <summary>
	/// How a label or button looks.
	/// </summary>
	public class GUIStyle {
		public int fontSize;
		public Font font;
		public GUIStyleState normal = new GUIStyleState ();
		public TextAnchor alignment;
	}

	/// <summary>
	/// The look of a style in one state.
	/// </summary>
	public class GUIStyleState {
		public Color textColor;
	}

	/// <summary>
	/// Where text sits in its place.
	/// </summary>
	public enum TextAnchor {
		MiddleCenter
	}
}
