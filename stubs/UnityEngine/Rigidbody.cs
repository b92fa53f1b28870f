using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }
		public bool isKinematic { get; set; }
		public bool useGravity { get; set; }
		public float mass { get; set; }
		public Vector3 centerOfMass { get; set; }
		public RigidbodyConstraints constraints { get; set; }
		public void AddForce(Vector3 force) { }
		public void AddForce(float x, float y, float z) { }
		public void AddRelativeForce(float x, float y, float z) { }
	}
}
