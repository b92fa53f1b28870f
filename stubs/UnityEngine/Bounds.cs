using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Bounds
	{
		public Vector3 center { get; set; }
	}
}
