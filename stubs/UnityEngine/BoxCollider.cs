using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class BoxCollider : Collider
	{
		public Vector3 size { get; set; }
	}
}
