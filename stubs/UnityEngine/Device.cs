// Stand-in for Unity's device side: Input touches, the on-screen keyboard, Application, SystemInfo, Screen and Camera, all set by the host.
//
// Host use of the keyboard: TouchScreenKeyboard.lastOpened is the keyboard the code opened last; "type" by setting its
// text, then set done = true (or wasCanceled = true, which also sets done).
using System.Linq;

namespace UnityEngine
{
	public enum RuntimePlatform { IPhonePlayer, Android, WindowsPlayer }
	public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }
	public enum TouchPhase { Began, Moved, Ended, Canceled }
	public enum TouchScreenKeyboardType { NamePhonePad }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		/// <summary>Set by Host.SetTouches.</summary>
		public static Touch[] touches { get; internal set; } = new Touch[0];
		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int iIndex) { return touches[iIndex]; }

		/// <summary>Set by Host.PressKey for one frame.</summary>
		internal static KeyCode? keyDown;
		public static bool GetKeyDown(KeyCode iKey) { return keyDown == iKey; }
	}

	public class TouchScreenKeyboard
	{
		/// <summary>Host: the keyboard the code opened last.</summary>
		public static TouchScreenKeyboard lastOpened;

		bool canceled;

		public static TouchScreenKeyboard Open(string iText, TouchScreenKeyboardType iKeyboardType, bool iAutocorrection, bool iMultiline, bool iSecure, bool iAlert, string iTextPlaceholder)
		{
			lastOpened = new TouchScreenKeyboard();
			lastOpened.text = iText;
			return lastOpened;
		}

		public string text { get; set; }
		public bool done { get; set; }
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
		public float aspect { get { return (float)Screen.width / Screen.height; } }

		float WorldPerPixel { get { return 2 * orthographicSize / Screen.height; } }

		public Vector3 ScreenToWorldPoint(Vector3 iPosition)
		{
			float k = WorldPerPixel;
			return transform.position + transform.rotation * new Vector3((iPosition.x - Screen.width / 2f) * k, (iPosition.y - Screen.height / 2f) * k, iPosition.z);
		}
	}
}
