using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct ContactPoint
	{
		public Collider thisCollider { get; set; }
	}
}
