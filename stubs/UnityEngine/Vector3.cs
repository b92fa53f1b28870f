using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x;
		public float y;
		public float z;
		public Vector3(float x, float y, float z) { }
		public static Vector3 zero { get; set; }
		public static Vector3 one { get; set; }
		public static Vector3 up { get; set; }
		public static Vector3 left { get; set; }
		public static Vector3 right { get; set; }
		public static Vector3 forward { get; set; }
		public float sqrMagnitude { get; set; }
		public static Vector3 Lerp(Vector3 from, Vector3 to, float t) { return default; }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return default; }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return default; }
		public static Vector3 operator *(Vector3 a, float d) { return default; }
		public static Vector3 operator *(float d, Vector3 a) { return default; }
	}
}
