// Stand-in for EZ GUI's SpriteText: a text label holding its text, colour and font.
using UnityEngine;

public class SpriteText : MonoBehaviour
{
	public string Text = "";
	public Color Color = Color.white;
	public TextAsset font;
	public Material fontMaterial;

	public void SetFont(TextAsset iFontDef, Material iFontMaterial)
	{
		font = iFontDef;
		fontMaterial = iFontMaterial;
	}
}
