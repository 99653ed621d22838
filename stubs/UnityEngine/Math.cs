// Stand-in for the Unity engine (not rebuilt here): the value types and math helpers the game uses,
// with Unity 4's names and meanings.
using System;

namespace UnityEngine {

	public struct Vector3 {
		public float x;
		public float y;
		public float z;

		public Vector3 (float inX, float inY) { x = inX; y = inY; z = 0f; }
		public Vector3 (float inX, float inY, float inZ) { x = inX; y = inY; z = inZ; }

		public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
		public static Vector3 up { get { return new Vector3(0f, 1f, 0f); } }
		public static Vector3 down { get { return new Vector3(0f, -1f, 0f); } }
		public static Vector3 forward { get { return new Vector3(0f, 0f, 1f); } }

		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		public Vector3 normalized { get { Vector3 v = this; v.Normalize(); return v; } }

		public void Normalize () {
			float m = magnitude;
			if (m > 1e-5f) { x /= m; y /= m; z /= m; } else { x = 0f; y = 0f; z = 0f; }
		}

		public static Vector3 Normalize (Vector3 inV) { return inV.normalized; }
		public static Vector3 Cross (Vector3 inA, Vector3 inB) {
			return new Vector3(inA.y * inB.z - inA.z * inB.y, inA.z * inB.x - inA.x * inB.z, inA.x * inB.y - inA.y * inB.x);
		}

		public static Vector3 operator + (Vector3 inA, Vector3 inB) { return new Vector3(inA.x + inB.x, inA.y + inB.y, inA.z + inB.z); }
		public static Vector3 operator - (Vector3 inA, Vector3 inB) { return new Vector3(inA.x - inB.x, inA.y - inB.y, inA.z - inB.z); }
		public static Vector3 operator - (Vector3 inA) { return new Vector3(-inA.x, -inA.y, -inA.z); }
		public static Vector3 operator * (Vector3 inA, float inD) { return new Vector3(inA.x * inD, inA.y * inD, inA.z * inD); }
		public static Vector3 operator * (float inD, Vector3 inA) { return inA * inD; }
		public static Vector3 operator / (Vector3 inA, float inD) { return new Vector3(inA.x / inD, inA.y / inD, inA.z / inD); }
		// As in Unity, equal when closer than 1e-5.
		public static bool operator == (Vector3 inA, Vector3 inB) { return (inA - inB).magnitude < 1e-5f; }
		public static bool operator != (Vector3 inA, Vector3 inB) { return !(inA == inB); }
		public static implicit operator Vector3 (Vector2 inV) { return new Vector3(inV.x, inV.y, 0f); }

		/// <summary>
		/// Two decimals here; Unity prints one, as in "(1.0, 2.0, 3.0)".
		/// </summary>
		public override string ToString () { return string.Format("({0:0.00}, {1:0.00}, {2:0.00})", x, y, z); }
	}

	public struct Vector2 {
		public float x;
		public float y;

		public Vector2 (float inX, float inY) { x = inX; y = inY; }

		public static Vector2 zero { get { return new Vector2(0f, 0f); } }

		public static implicit operator Vector2 (Vector3 inV) { return new Vector2(inV.x, inV.y); }

		public override string ToString () { return string.Format("({0:0.00}, {1:0.00})", x, y); }
	}

	public struct Quaternion {
		public float x;
		public float y;
		public float z;
		public float w;

		public Quaternion (float inX, float inY, float inZ, float inW) { x = inX; y = inY; z = inZ; w = inW; }

		public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

		/// <summary>
		/// Degrees, applied about z, then x, then y, as in Unity.
		/// </summary>
		public static Quaternion Euler (float inX, float inY, float inZ) {
			double rx = inX * Math.PI / 360.0, ry = inY * Math.PI / 360.0, rz = inZ * Math.PI / 360.0;
			double cx = Math.Cos(rx), sx = Math.Sin(rx), cy = Math.Cos(ry), sy = Math.Sin(ry), cz = Math.Cos(rz), sz = Math.Sin(rz);
			return new Quaternion((float)(sx * cy * cz + cx * sy * sz), (float)(cx * sy * cz - sx * cy * sz),
				(float)(cx * cy * sz - sx * sy * cz), (float)(cx * cy * cz + sx * sy * sz));
		}

		/// <summary>
		/// Angle about z in radians (the game turns things about z only).
		/// </summary>
		internal float zAngle { get { return (float)Math.Atan2(2.0 * (w * z + x * y), 1.0 - 2.0 * (y * y + z * z)); } }

		public static Vector3 operator * (Quaternion inQ, Vector3 inV) {
			Vector3 u = new Vector3(inQ.x, inQ.y, inQ.z);
			Vector3 t = Vector3.Cross(u, inV) * 2f;
			return inV + t * inQ.w + Vector3.Cross(u, t);
		}
	}

	public struct Color {
		public float r;
		public float g;
		public float b;
		public float a;

		public Color (float inR, float inG, float inB) { r = inR; g = inG; b = inB; a = 1f; }
		public Color (float inR, float inG, float inB, float inA) { r = inR; g = inG; b = inB; a = inA; }

		public static Color white { get { return new Color(1f, 1f, 1f); } }
		public static Color black { get { return new Color(0f, 0f, 0f); } }
		public static Color red { get { return new Color(1f, 0f, 0f); } }
		public static Color green { get { return new Color(0f, 1f, 0f); } }
		public static Color blue { get { return new Color(0f, 0f, 1f); } }
		public static Color magenta { get { return new Color(1f, 0f, 1f); } }

		/// <summary>
		/// Two decimals here; Unity prints three.
		/// </summary>
		public override string ToString () { return string.Format("RGBA({0:0.00}, {1:0.00}, {2:0.00}, {3:0.00})", r, g, b, a); }
	}

	public static class Mathf {
		public const float PI = (float)Math.PI;

		public static float Clamp (float inValue, float inMin, float inMax) { return inValue < inMin ? inMin : (inValue > inMax ? inMax : inValue); }
		public static int Clamp (int inValue, int inMin, int inMax) { return inValue < inMin ? inMin : (inValue > inMax ? inMax : inValue); }
		public static float Lerp (float inA, float inB, float inT) { return inA + (inB - inA) * Clamp(inT, 0f, 1f); }
		public static float Sqrt (float inF) { return (float)Math.Sqrt(inF); }
		public static float Sin (float inF) { return (float)Math.Sin(inF); }
		public static float Abs (float inF) { return Math.Abs(inF); }
	}

	/// <summary>
	/// Unity 4's Random: one seeded generator; setting seed repeats a run.
	/// </summary>
	public static class Random {
		private static int sSeed = Environment.TickCount;
		private static System.Random sRandom = new System.Random(sSeed);

		public static int seed {
			get { return sSeed; }
			set { sSeed = value; sRandom = new System.Random(value); }
		}

		/// <summary>
		/// Both ends can come out.
		/// </summary>
		public static float Range (float inMin, float inMax) {
			return inMin + (inMax - inMin) * (sRandom.Next(0, 0x1000001) / (float)0x1000000);
		}

		/// <summary>
		/// The maximum is left out; with max not above min, min comes back.
		/// </summary>
		public static int Range (int inMin, int inMax) {
			return inMax <= inMin ? inMin : sRandom.Next(inMin, inMax);
		}
	}
}
