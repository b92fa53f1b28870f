using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Component : Object
	{
		public GameObject gameObject { get; set; }
		public Transform transform { get; set; }
		public Rigidbody rigidbody { get; set; }
		public Collider collider { get; set; }
		public Renderer renderer { get; set; }
		public ParticleEmitter particleEmitter { get; set; }
		public ParticleSystem particleSystem { get; set; }
		public T[] GetComponentsInChildren<T>() where T : Component { return default; }
	}
}
