using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class TouchScreenKeyboard
	{
		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType, bool autocorrection, bool multiline, bool secure, bool alert, string textPlaceholder) { return default; }
		public bool done { get; set; }
		public bool wasCanceled { get; set; }
		public string text { get; set; }
	}
}
