using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Quaternion
	{
		public float x;
		public float y;
		public static Quaternion identity { get; set; }
		public static Quaternion Euler(Vector3 euler) { return default; }
		public static Quaternion LookRotation(Vector3 forward, Vector3 upwards) { return default; }
		public static Vector3 operator *(Quaternion rotation, Vector3 point) { return default; }
	}
}
