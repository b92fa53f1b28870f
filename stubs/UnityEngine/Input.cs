using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public Vector2 deltaPosition;
		public TouchPhase phase;
	}

	public class Input
	{
		public static int touchCount { get; set; }
		public static Touch[] touches { get; set; }
		public static Touch GetTouch(int index) { return default; }
	}
}
