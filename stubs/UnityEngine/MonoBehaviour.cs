using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class MonoBehaviour : Component
	{
		public void StartCoroutine(IEnumerator routine) { }
		public void StartCoroutine(string methodName) { }
		public void StopCoroutine(string methodName) { }
		public void StopAllCoroutines() { }
		public static void print(object message) { }
	}
}
