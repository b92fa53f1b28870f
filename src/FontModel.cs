using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FontModel
{
	public TextAsset diamondFatFont;
	public Material diamondFatMaterial;
	public void SetCustomBossBannerFont(SpriteText iSpriteText) { }
	public void SetHUDBossIconFont(SpriteText iSpriteText) { }
}
