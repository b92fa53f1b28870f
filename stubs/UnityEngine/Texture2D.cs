using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture2D : Texture
	{
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) { }
	}
}
