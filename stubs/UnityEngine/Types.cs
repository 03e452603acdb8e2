// A plain stand-in for the Unity engine, not Unity itself: the value types and small classes
// that the game's scripts call, with only the members they use.
using System;
using N = System.Numerics;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero => new Vector2 (0, 0);
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public float magnitude => MathF.Sqrt (x * x + y * y + z * z);
		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 Lerp (Vector3 a, Vector3 b, float t)
		{
			t = Math.Clamp (t, 0, 1);
			return new Vector3 (a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}
		public override string ToString () => $"({x:F1}, {y:F1}, {z:F1})";
	}

	public struct Quaternion
	{
		const float Deg = MathF.PI / 180;
		internal N.Quaternion q;
		public static Quaternion identity => new Quaternion { q = N.Quaternion.Identity };
		// Unity turns about z, then x, then y: System.Numerics' roll, pitch, yaw.
		public static Quaternion Euler (float x, float y, float z) => new Quaternion { q = N.Quaternion.CreateFromYawPitchRoll (y * Deg, x * Deg, z * Deg) };
		public static Quaternion Slerp (Quaternion a, Quaternion b, float t) => new Quaternion { q = N.Quaternion.Slerp (a.q, b.q, Math.Clamp (t, 0, 1)) };
		public static Quaternion operator * (Quaternion a, Quaternion b) => new Quaternion { q = a.q * b.q };
		public static Vector3 operator * (Quaternion r, Vector3 v)
		{
			N.Vector3 t = N.Vector3.Transform (new N.Vector3 (v.x, v.y, v.z), r.q);
			return new Vector3 (t.X, t.Y, t.Z);
		}
		internal Quaternion inverse => new Quaternion { q = N.Quaternion.Inverse (q) };
		public Vector3 eulerAngles {
			get {
				float x = MathF.Asin (Math.Clamp (2 * (q.W * q.X - q.Y * q.Z), -1, 1));
				float y = MathF.Atan2 (2 * (q.W * q.Y + q.X * q.Z), 1 - 2 * (q.X * q.X + q.Y * q.Y));
				float z = MathF.Atan2 (2 * (q.W * q.Z + q.X * q.Y), 1 - 2 * (q.X * q.X + q.Z * q.Z));
				return new Vector3 (Angle (x), Angle (y), Angle (z));
			}
		}
		static float Angle (float radians) => (radians / Deg % 360 + 360) % 360;
	}

	public record struct Color (float r, float g, float b, float a = 1)
	{
		public static Color white => new Color (1, 1, 1);
		public static Color yellow => new Color (1, 0.92f, 0.016f);
		public static Color green => new Color (0, 1, 0);
		public static Color red => new Color (1, 0, 0);
		/// <summary>
		/// Unity prints every color as RGBA with three decimals. This stub names white, yellow,
		/// green and red instead.
		/// </summary>
		public override string ToString () => this == white ? "white" : this == yellow ? "yellow" : this == green ? "green" : this == red ? "red" : $"RGBA({r}, {g}, {b}, {a})";
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect (float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	/// <summary>
	/// Only Escape exists here, so the host's Enum.Parse rejects any other key name with
	/// ArgumentException.
	/// </summary>
	public enum KeyCode { Escape = 27 }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum ScaleMode { StretchToFill }
	public enum HorizontalWrapMode { Wrap, Overflow }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	public static class Mathf
	{
		public static float Sign (float f) => f >= 0 ? 1 : -1;
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random ();
		// The integer form leaves out its maximum, as Unity's does.
		public static int Range (int min, int max) => random.Next (min, max);
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public class SerializeField : Attribute { }
	public class HideInInspector : Attribute { }

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public class Collision
	{
		public GameObject gameObject { get; internal set; }
	}

	public class Texture : Object { }

	public class Texture2D : Texture
	{
		public Texture2D (int width, int height) { }
	}

	public class Sprite : Object
	{
		/// <summary>
		/// The rect and pivot are ignored here, and the sprite takes the texture's name.
		/// </summary>
		public static Sprite Create (Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { name = texture.name };
	}

	public class Material
	{
		public Color color = Color.white;
	}
}
