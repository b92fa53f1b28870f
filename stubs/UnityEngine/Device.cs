// Stand-in for Unity's device side: Input touches, the on-screen keyboard, Application, SystemInfo, Screen and Camera, all set by the host.
//
// Host use of the keyboard: TouchScreenKeyboard.lastOpened is the keyboard the code opened last; "type" by setting its
// text, then set done = true (or wasCanceled = true, which also sets done); active stays true until then.
using System.Linq;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor, WindowsEditor, IPhonePlayer, Android, WindowsPlayer, LinuxPlayer }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum TouchScreenKeyboardType { Default, ASCIICapable, NumbersAndPunctuation, URL, NumberPad, PhonePad, NamePhonePad, EmailAddress }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public Vector2 deltaPosition;
		public TouchPhase phase;
	}

	public static class Input
	{
		/// <summary>Set by Host.SetTouches.</summary>
		public static Touch[] touches { get; internal set; } = new Touch[0];
		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int iIndex) { return touches[iIndex]; }
	}

	public class TouchScreenKeyboard
	{
		/// <summary>Host: the keyboard the code opened last.</summary>
		public static TouchScreenKeyboard lastOpened;

		bool isDone, canceled;

		public static TouchScreenKeyboard Open(string iText, TouchScreenKeyboardType iKeyboardType = TouchScreenKeyboardType.Default, bool iAutocorrection = true, bool iMultiline = false, bool iSecure = false, bool iAlert = false, string iTextPlaceholder = "")
		{
			lastOpened = new TouchScreenKeyboard();
			lastOpened.text = iText;
			lastOpened.active = true;
			return lastOpened;
		}

		public string text { get; set; }
		public bool active { get; set; }
		public bool done { get { return isDone; } set { isDone = value; if (value) active = false; } }
		public bool wasCanceled { get { return canceled; } set { canceled = value; if (value) done = true; } }
	}

	public static class Application
	{
		public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
		public static string persistentDataPath { get; set; }
		public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
	}

	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier { get; set; } = "test-device-id";
	}

	public static class Screen
	{
		public static int width { get; set; } = 960;
		public static int height { get; set; } = 640;
	}

	/// <summary>Orthographic: the screen centre shows the camera's position and the screen's height 2 * orthographicSize world units.</summary>
	public class Camera : Behaviour
	{
		static Camera chosen;
		float? fixedAspect;

		/// <summary>The one set by the host, else the enabled camera on an active object tagged "MainCamera".</summary>
		public static Camera main
		{
			get
			{
				if (chosen) return chosen;
				return Host.scene.Where(g => g.tag == "MainCamera" && g.inScene && g.activeInHierarchy)
					.SelectMany(g => g.GetComponents<Camera>()).FirstOrDefault(c => c.enabled);
			}
			set { chosen = value; }
		}

		public bool orthographic { get; set; } = true;
		public float orthographicSize { get; set; } = 5;
		public float aspect { get { return fixedAspect ?? (float)Screen.width / Screen.height; } set { fixedAspect = value; } }

		float WorldPerPixel { get { return 2 * orthographicSize / Screen.height; } }

		public Vector3 ScreenToWorldPoint(Vector3 iPosition)
		{
			float k = WorldPerPixel;
			return transform.position + transform.rotation * new Vector3((iPosition.x - Screen.width / 2f) * k, (iPosition.y - Screen.height / 2f) * k, iPosition.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 iPosition)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (iPosition - transform.position);
			float k = WorldPerPixel;
			return new Vector3(local.x / k + Screen.width / 2f, local.y / k + Screen.height / 2f, local.z);
		}
	}
}
