// A stand-in for the Unity engine, not Unity itself: vectors, colours and random numbers,
// with only the members that the project calls.
namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2 (float x, float y)
		{
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero => new Vector3 (0, 0, 0);
		public static Vector3 one => new Vector3 (1, 1, 1);

		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);

		public static float Distance (Vector3 a, Vector3 b) => System.MathF.Sqrt ((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));

		public static Vector3 Lerp (Vector3 a, Vector3 b, float t)
		{
			t = Mathf.Clamp01 (t);
			return new Vector3 (a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}

		/// <summary>A step of at most maxDistanceDelta toward target; it never overshoots.</summary>
		public static Vector3 MoveTowards (Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			float distance = Distance (current, target);
			return distance <= maxDistanceDelta ? target : Lerp (current, target, maxDistanceDelta / distance);
		}
	}

	public struct Vector4
	{
		public float x, y, z, w;

		public Vector4 (float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Vector4 zero => new Vector4 (0, 0, 0, 0);
		public static Vector4 one => new Vector4 (1, 1, 1, 1);

		public static float Distance (Vector4 a, Vector4 b) => System.MathF.Sqrt ((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z) + (a.w - b.w) * (a.w - b.w));

		public static Vector4 Lerp (Vector4 a, Vector4 b, float t)
		{
			t = Mathf.Clamp01 (t);
			return new Vector4 (a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t, a.w + (b.w - a.w) * t);
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public static implicit operator Vector4 (Color c) => new Vector4 (c.r, c.g, c.b, c.a);
		public static implicit operator Color (Vector4 v) => new Color { r = v.x, g = v.y, b = v.z, a = v.w };
	}

	/// <summary>
	/// Unity's Quaternion holds x, y, z and w, with identity and rotation helpers. This one has no
	/// fields, so a rotation given to Instantiate or stored in a Transform carries nothing.
	/// </summary>
	public struct Quaternion
	{
	}

	public static class Mathf
	{
		public static float Clamp01 (float value) => value < 0 ? 0 : value > 1 ? 1 : value;
	}

	public static class Random
	{
		static readonly System.Random generator = new System.Random ();

		/// <summary>A number from min to max, both ends included.</summary>
		public static float Range (float min, float max) => min + (max - min) * (float)(generator.Next (int.MaxValue) / (double)(int.MaxValue - 1));
	}
}
