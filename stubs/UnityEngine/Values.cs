// Stand-in for the Unity engine (UnityEngine): its value types and maths, with only the members that
// the scripts and the host use.
using System;

namespace UnityEngine {

	/// <summary>
	/// A 2D vector. A Vector3 converts to it by dropping z, as the engine's does.
	/// </summary>
	public struct Vector2 {
		public float x, y;

		public Vector2 (float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static Vector2 right => new Vector2 (1, 0);
		public static Vector2 up => new Vector2 (0, 1);

		public static Vector2 operator * (Vector2 v, float d) => new Vector2 (v.x * d, v.y * d);

		public static implicit operator Vector2 (Vector3 v) => new Vector2 (v.x, v.y);

		public override string ToString () => $"({x:0.00}, {y:0.00})";
	}

	/// <summary>
	/// A 3D vector for positions and forces.
	/// </summary>
	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 right => new Vector3 (1, 0, 0);
		public static Vector3 left => new Vector3 (-1, 0, 0);
		public static Vector3 up => new Vector3 (0, 1, 0);

		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator * (Vector3 v, float d) => new Vector3 (v.x * d, v.y * d, v.z * d);

		/// <summary>
		/// Moves current towards target by at most maxDistanceDelta, without passing it.
		/// </summary>
		public static Vector3 MoveTowards (Vector3 current, Vector3 target, float maxDistanceDelta) {
			Vector3 d = target - current;
			float distance = (float)Math.Sqrt (d.x * d.x + d.y * d.y + d.z * d.z);
			if (distance <= maxDistanceDelta || distance == 0) {
				return target;
			}
			return current + d * (maxDistanceDelta / distance);
		}

		public override string ToString () => $"({x:0.00}, {y:0.00}, {z:0.00})";
	}

	/// <summary>
	/// A rotation. Nothing here turns, so it only travels from one object to another.
	/// </summary>
	public struct Quaternion {
	}

	/// <summary>
	/// A colour with alpha, each part from 0 to 1.
	/// </summary>
	public struct Color {
		public float r, g, b, a;

		public Color (float r, float g, float b, float a = 1f) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color red => new Color (1, 0, 0);
		public static Color green => new Color (0, 1, 0);

		public static Color Lerp (Color a, Color b, float t) {
			t = Math.Clamp (t, 0f, 1f);
			return new Color (a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
		}

		public override string ToString () => $"RGBA({r:0.000}, {g:0.000}, {b:0.000}, {a:0.000})";
	}

	/// <summary>
	/// A place on the screen. GUI is recorded as text, so the place is not kept.
	/// </summary>
	public struct Rect {
		public Rect (float x, float y, float width, float height) {
		}
	}

	/// <summary>
	/// The maths that the scripts use.
	/// </summary>
	public static class Mathf {
		public static float Floor (float f) => (float)Math.Floor (f);

		/// <summary>
		/// Goes from 0 up to length and back down as t grows.
		/// </summary>
		public static float PingPong (float t, float length) {
			float r = t - (float)Math.Floor (t / (length * 2)) * length * 2;
			return length - Math.Abs (r - length);
		}
	}

	/// <summary>
	/// Random numbers: Range leaves out the upper bound for ints and includes it for floats.
	/// </summary>
	public static class Random {
		static readonly System.Random random = new System.Random ();

		public static int Range (int min, int max) => random.Next (min, max);

		public static float Range (float min, float max) => min + (float)random.NextDouble () * (max - min);
	}
}
