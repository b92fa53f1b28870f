using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Resources
	{
		public static Object Load(string path) { return default; }
		/// <summary>Host call: what Load returns for that path.</summary>
		public static void Register(string iPath, Object iObject) { }
	}
}
