using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Physics
	{
		public static Collider[] OverlapSphere(Vector3 position, float radius) { return default; }
	}
}
