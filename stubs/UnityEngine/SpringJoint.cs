using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class SpringJoint : Component
	{
		public Vector3 anchor { get; set; }
		public float spring { get; set; }
		public float damper { get; set; }
		public float maxDistance { get; set; }
		public Rigidbody connectedBody { get; set; }
	}
}
