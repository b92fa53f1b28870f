using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		public Vector3 position { get; set; }
		public Vector3 localPosition { get; set; }
		public Quaternion rotation { get; set; }
		public Quaternion localRotation { get; set; }
		public Vector3 localScale { get; set; }
		public Transform parent { get; set; }
		public void Rotate(Vector3 eulerAngles) { }
		public void Rotate(Vector3 axis, float angle) { }
		public void Translate(float x, float y, float z) { }
		public Vector3 TransformDirection(Vector3 direction) { return default; }
		public Vector3 InverseTransformPoint(Vector3 position) { return default; }
		public Transform Find(string name) { return default; }
		public Transform FindChild(string name) { return default; }
	}
}
