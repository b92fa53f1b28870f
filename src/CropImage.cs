using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CropImage
{
	public static void Crop(Texture2D iTexture, int iWidth, int iHeight, int iX, int iY) { }
	public static void Rotate(Texture2D iTexture, int iQuarterTurns) { }
}
