using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class WWW
	{
		public WWW(string url) { }
		public WWW(string url, WWWForm form) { }
		public string error { get; set; }
		public string text { get; set; }
		public Texture2D texture { get; set; }
		public void LoadImageIntoTexture(Texture2D tex) { }
		public void Dispose() { }
		public static string EscapeURL(string s) { return default; }
	}
}
