using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class SystemInfo
	{
		public static string deviceUniqueIdentifier { get; set; }
	}
}
