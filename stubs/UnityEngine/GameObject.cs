using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class GameObject : Object
	{
		public GameObject(string name) { }
		public bool active { get; set; }
		public bool activeSelf { get; set; }
		public void SetActive(bool value) { }
		public string tag { get; set; }
		public int layer { get; set; }
		public GameObject gameObject { get; set; }
		public Transform transform { get; set; }
		public Rigidbody rigidbody { get; set; }
		public Renderer renderer { get; set; }
		public T GetComponent<T>() where T : Component { return default; }
		public Component AddComponent(string className) { return default; }
		public T AddComponent<T>() where T : Component { return default; }
	}
}
