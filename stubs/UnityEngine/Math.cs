// A stand-in for the Unity engine, not the engine: vectors, rotations and the math the scripts use.
using System;

namespace UnityEngine {

	public struct Vector3 {

		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 up {
			get { return new Vector3(0, 1, 0); }
		}

		internal float magnitude {
			get { return (float)Math.Sqrt(x * x + y * y + z * z); }
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) {
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b) {
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator * (Vector3 a, float d) {
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}

		public static float Distance (Vector3 a, Vector3 b) {
			return (a - b).magnitude;
		}

		// In degrees.
		public static float Angle (Vector3 from, Vector3 to) {
			float cos = (from.x * to.x + from.y * to.y + from.z * to.z) / (from.magnitude * to.magnitude);
			return (float)(Math.Acos(Mathf.Clamp(cos, -1, 1)) * 180 / Math.PI);
		}

		internal static Vector3 Scale (Vector3 a, Vector3 b) {
			return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
		}

		internal static Vector3 Cross (Vector3 a, Vector3 b) {
			return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		}

		public override string ToString () {
			return "(" + x.ToString("F2") + ", " + y.ToString("F2") + ", " + z.ToString("F2") + ")";
		}
	}

	public struct Vector2 {

		public float x, y;

		public Vector2 (float x, float y) {
			this.x = x;
			this.y = y;
		}

		public float magnitude {
			get { return (float)Math.Sqrt(x * x + y * y); }
		}

		/// <summary>
		/// Here a zero-length vector divides by zero and gives NaN, unlike Unity, which sets a
		/// vector shorter than a small epsilon to zero.
		/// </summary>
		public void Normalize () {
			float length = magnitude;
			x /= length;
			y /= length;
		}

		public static Vector2 operator * (Vector2 a, float d) {
			return new Vector2(a.x * d, a.y * d);
		}
	}

	public struct Quaternion {

		float x, y, z, w;

		Quaternion (float x, float y, float z, float w) {
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		internal static Quaternion identity {
			get { return new Quaternion(0, 0, 0, 1); }
		}

		// Turns about z, then x, then y, in degrees.
		public static Quaternion Euler (float x, float y, float z) {
			return About(new Vector3(0, 1, 0), y) * About(new Vector3(1, 0, 0), x) * About(new Vector3(0, 0, 1), z);
		}

		static Quaternion About (Vector3 axis, float degrees) {
			double half = degrees * Math.PI / 360;
			Vector3 v = axis * (float)Math.Sin(half);
			return new Quaternion(v.x, v.y, v.z, (float)Math.Cos(half));
		}

		internal static Quaternion Inverse (Quaternion q) {
			return new Quaternion(-q.x, -q.y, -q.z, q.w);
		}

		// b first, then a.
		public static Quaternion operator * (Quaternion a, Quaternion b) {
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator * (Quaternion q, Vector3 v) {
			Vector3 axis = new Vector3(q.x, q.y, q.z);
			Vector3 twice = Vector3.Cross(axis, v) * 2;
			return v + twice * q.w + Vector3.Cross(axis, twice);
		}
	}

	public static class Mathf {

		public const float PI = (float)Math.PI;

		public static float Sin (float f) {
			return (float)Math.Sin(f);
		}

		public static float Cos (float f) {
			return (float)Math.Cos(f);
		}

		public static float Clamp (float value, float min, float max) {
			return value < min ? min : value > max ? max : value;
		}

		public static float Lerp (float a, float b, float t) {
			return a + (b - a) * Clamp(t, 0, 1);
		}

		// A critically damped spring toward target, solved exactly over one frame: it arrives in
		// about smoothTime.
		public static float SmoothDamp (float current, float target, ref float currentVelocity, float smoothTime) {
			// Here the decay is the exact exponential and there is no speed cap, unlike Unity,
			// which approximates it with a polynomial and limits the change by maxSpeed ×
			// smoothTime.
			float omega = 2 / smoothTime, change = current - target;
			float decay = (float)Math.Exp(-omega * Time.deltaTime);
			float push = (currentVelocity + omega * change) * Time.deltaTime;
			currentVelocity = (currentVelocity - omega * push) * decay;
			return target + (change + push) * decay;
		}
	}
}
