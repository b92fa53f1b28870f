using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		public string name { get; set; }
		public static implicit operator bool(Object exists) { return default; }
		public static bool operator ==(Object x, Object y) { return default; }
		public static bool operator !=(Object x, Object y) { return default; }
		public override bool Equals(object other) { return default; }
		public override int GetHashCode() { return default; }
		public static void Destroy(Object obj) { }
		public static Object Instantiate(Object original) { return default; }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return default; }
	}
}
