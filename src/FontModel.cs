using UnityEngine;

/// <summary>
/// Fonts of the EZ GUI labels, one font and material per language where the text is localized.
/// The fonts are art: blank placeholders stand in for them.
/// </summary>
public class FontModel
{
	public TextAsset diamondFatFont;
	public Material diamondFatMaterial;

	private TextAsset[] hudBossIconFont = new TextAsset[GHConst.LANGUAGE_COUNT];
	private Material[] hudBossIconMaterial = new Material[GHConst.LANGUAGE_COUNT];
	private TextAsset[] customBossBannerFont = new TextAsset[GHConst.LANGUAGE_COUNT];
	private Material[] customBossBannerMaterial = new Material[GHConst.LANGUAGE_COUNT];

	public FontModel()
	{
		diamondFatFont = new TextAsset();
		diamondFatMaterial = new Material();

		for (int i = 0; i < GHConst.LANGUAGE_COUNT; i++)
		{
			hudBossIconFont[i] = new TextAsset();
			hudBossIconMaterial[i] = new Material();
			customBossBannerFont[i] = new TextAsset();
			customBossBannerMaterial[i] = new Material();
		}
	}

	public void SetHUDBossIconFont(SpriteText iSpriteText)
	{
		int lang = (int)GameModel.language;
		iSpriteText.SetFont(hudBossIconFont[lang], hudBossIconMaterial[lang]);
	}

	public void SetCustomBossBannerFont(SpriteText iSpriteText)
	{
		int lang = (int)GameModel.language;
		iSpriteText.SetFont(customBossBannerFont[lang], customBossBannerMaterial[lang]);
	}
}
