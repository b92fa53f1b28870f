using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpriteText : MonoBehaviour
{
	public string Text { get; set; }
	public Color Color { get; set; }
	public void SetFont(TextAsset fontDef, Material fontMaterial) { }
}
