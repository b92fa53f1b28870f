using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Random
	{
		public static float value { get; set; }
		public static Vector3 insideUnitSphere { get; set; }
		public static int Range(int min, int max) { return default; }
		public static float Range(float min, float max) { return default; }
	}
}
