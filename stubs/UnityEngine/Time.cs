using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Time
	{
		public static float deltaTime { get; set; }
		public static float fixedTime { get; set; }
	}
}
