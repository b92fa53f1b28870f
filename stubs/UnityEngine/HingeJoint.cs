using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class HingeJoint : Component
	{
		public Vector3 axis { get; set; }
		public JointLimits limits { get; set; }
		public Rigidbody connectedBody { get; set; }
		public float breakForce { get; set; }
	}
}
