using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Screen
	{
		public static int height { get; set; }
	}
}
