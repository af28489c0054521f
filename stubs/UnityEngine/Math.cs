// Stand-in for the Unity engine (UnityEngine): vectors, rotations, colours and the maths helpers.
using System;

namespace UnityEngine {

	public struct Vector2 {
		public float x;
		public float y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3 {
		public float x;
		public float y;
		public float z;

		public static readonly Vector3 zero = new Vector3( 0, 0, 0 );
		public static readonly Vector3 one = new Vector3( 1, 1, 1 );

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public float magnitude {
			get { return (float)Math.Sqrt( this.x * this.x + this.y * this.y + this.z * this.z ); }
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) {
			return new Vector3( a.x + b.x, a.y + b.y, a.z + b.z );
		}

		public static Vector3 operator -(Vector3 a, Vector3 b) {
			return new Vector3( a.x - b.x, a.y - b.y, a.z - b.z );
		}

		public static Vector3 operator *(Vector3 a, float f) {
			return new Vector3( a.x * f, a.y * f, a.z * f );
		}

		public override string ToString() {
			// Each component prints in full with default formatting, e.g. (1, 2.5, 0), whereas
			// Unity rounds to a fixed number of decimals.
			return "(" + this.x + ", " + this.y + ", " + this.z + ")";
		}
	}

	/// <summary>
	/// A rotation kept as its Euler angles.
	/// </summary>
	public struct Quaternion {
		public Vector3 eulerAngles;

		public static Quaternion Euler(float x, float y, float z) {
			return new Quaternion { eulerAngles = new Vector3( x, y, z ) };
		}
	}

	public struct Color {
		public float r;
		public float g;
		public float b;
		public float a;

		public static readonly Color white = new Color( 1, 1, 1, 1 );

		public Color(float r, float g, float b, float a = 1f) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public override string ToString() {
			// Channels print unrounded too, where Unity gives three decimals per channel.
			return "RGBA(" + this.r + ", " + this.g + ", " + this.b + ", " + this.a + ")";
		}
	}

	public static class Mathf {
		public const float Rad2Deg = (float)( 180.0 / Math.PI );

		public static float Atan2(float y, float x) {
			return (float)Math.Atan2( y, x );
		}

		public static float Lerp(float a, float b, float t) {
			t = Math.Clamp( t, 0f, 1f );
			return a + ( b - a ) * t;
		}
	}

	public static class Random {
		private static System.Random random = new System.Random( );

		public static void InitState(int seed) {
			random = new System.Random( seed );
		}

		/// <summary>
		/// A float between min and max, both included.
		/// </summary>
		public static float Range(float min, float max) {
			return min + (float)random.NextDouble( ) * ( max - min );
		}

		/// <summary>
		/// An int from min included to max excluded.
		/// </summary>
		public static int Range(int min, int max) {
			return max <= min ? min : random.Next( min, max );
		}
	}
}
