using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor, WindowsEditor, IPhonePlayer, Android, WindowsPlayer, LinuxPlayer }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public class Application
	{
		public static RuntimePlatform platform { get; set; }
		public static string persistentDataPath { get; set; }
		public static NetworkReachability internetReachability { get; set; }
	}
}
