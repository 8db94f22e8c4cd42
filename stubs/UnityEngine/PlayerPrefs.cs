// Stand-in for the Unity engine (UnityEngine): saved settings, kept in memory and, where the host names
// one, in a text file of lines "key type value".
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine {

	/// <summary>
	/// Saved ints, floats and strings by key. A value read as another kind gives the default.
	/// </summary>
	public static class PlayerPrefs {
		static readonly Dictionary<string, object> values = new Dictionary<string, object> ();
		static string path;

		/// <summary>
		/// Forgets what is held and reads the host's file, if it names one; later changes are written there.
		/// </summary>
		public static void Open (string file) {
			values.Clear ();
			path = file;
			if (file == null || !File.Exists (file)) {
				return;
			}
			foreach (string[] p in File.ReadAllLines (file).Select (l => l.Split (' ', 3)).Where (p => p.Length == 3)) {
				values[p[0]] = p[1] == "Int32" ? int.Parse (p[2]) : p[1] == "Single" ? float.Parse (p[2], CultureInfo.InvariantCulture) : p[2];
			}
		}

		public static bool HasKey (string key) => values.ContainsKey (key);

		public static int GetInt (string key, int defaultValue = 0) => values.GetValueOrDefault (key) is int v ? v : defaultValue;

		public static float GetFloat (string key, float defaultValue = 0f) => values.GetValueOrDefault (key) is float v ? v : defaultValue;

		public static string GetString (string key, string defaultValue = "") => values.GetValueOrDefault (key) is string v ? v : defaultValue;

		public static void SetInt (string key, int value) => Set (key, value);

		public static void SetFloat (string key, float value) => Set (key, value);

		public static void SetString (string key, string value) => Set (key, value);

		static void Set (string key, object value) {
			if (value.Equals (values.GetValueOrDefault (key))) {
				return;
			}
			values[key] = value;
			if (path != null) {
				File.WriteAllLines (path, values.Select (p => $"{p.Key} {p.Value.GetType ().Name} {System.Convert.ToString (p.Value, CultureInfo.InvariantCulture)}"));
			}
		}
	}
}
