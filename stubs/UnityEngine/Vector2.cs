using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x;
		public float y;
		public static implicit operator Vector3(Vector2 v) { return default; }
	}
}
