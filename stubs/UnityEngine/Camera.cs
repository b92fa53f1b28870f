using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Component
	{
		public static Camera main { get; set; }
		public float orthographicSize { get; set; }
		public float aspect { get; set; }
		public Vector3 ScreenToWorldPoint(Vector3 position) { return default; }
	}
}
