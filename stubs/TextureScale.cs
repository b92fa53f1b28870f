using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TextureScale
{
	public static void Point(Texture2D tex, int newWidth, int newHeight) { }
}
