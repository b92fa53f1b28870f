/*
 * Drives the menu banner for the player's custom boss, showing its custom name, face texture and
 * costume sprite. Taps on the Play and Edit areas become BossCustom and BossEdit clicks for the
 * listener passed to InitScript. It relabels both buttons whenever the game language changes,
 * subscribing in InitScript and unsubscribing in OnDestroy.
 */
using UnityEngine;

public class BossMenuBannerScript : MonoBehaviour {
	
	public delegate void BossMenuItemClickedDelegate(BossID iBossID);
	public BossMenuItemClickedDelegate bossMenuItemClickedDelegate;
	
	public GameObject faceTextureGO;
	public tk2dSprite bossIcon;
	public SpriteText bossName;
	public UIButton clickAreaPlay;
	public UIButton clickAreaEdit;
	public tk2dSprite bossBody;
	public SpriteText PLAY;
	public SpriteText EDIT;


	//=============================================================
	
	public void InitScript(BossID iBossID, BossMenuItemClickedDelegate iBossMenuItemClickedDelegate)
	{
		faceTextureGO.SetActive(false);
		
		bossName.Text = GameModel.instance.playerInfo.customBossName;
		bossIcon.color = GHConst.COLOR_REGULAR;
		
		clickAreaPlay.AddInputDelegate(ClickBossBannerPlay);
		clickAreaEdit.AddInputDelegate(ClickBossBannerEdit);
		
		// Uses +=, so calling InitScript again adds the listener a second time, and it then runs
		// twice per tap.
		bossMenuItemClickedDelegate += iBossMenuItemClickedDelegate;
		
		SetFont();
		GameModel.changedLanguageDelegate += ChangedLanguageHandler;
	}

	void OnDestroy()
	{
		// The language delegate is reached through the GameModel class, so without this step it
		// would keep calling a destroyed banner.
		GameModel.changedLanguageDelegate -= ChangedLanguageHandler;
	}

	void SetFont()
	{
		FontModel fontModel = GameModel.instance.fontModel;
		fontModel.SetCustomBossBannerFont(PLAY);
		fontModel.SetCustomBossBannerFont(EDIT);
		PLAY.Text = Localization.GetLocalizedString(140);
		EDIT.Text = Localization.GetLocalizedString(141);
	}
	
	void ChangedLanguageHandler(Language iLanguage)
	{
		SetFont();
	}
	
	
	//=============================================================


	
	void ClickBossBannerPlay(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP && bossMenuItemClickedDelegate != null)
		{
			bossMenuItemClickedDelegate(BossID.BossCustom);
		}
	}
	void ClickBossBannerEdit(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP && bossMenuItemClickedDelegate != null)
		{
			
			bossMenuItemClickedDelegate(BossID.BossEdit);
		}
	}


		
	public void RefreshFaceImage()
	{
		if (faceTextureGO.activeSelf == false)
		{
			faceTextureGO.SetActive(true);
		}

		if (faceTextureGO)
			faceTextureGO.renderer.material.mainTexture = GameModel.instance.playerInfo.customBossFace;
		
		int costumeNum = (int)GameModel.instance.playerInfo.customBossCostume;
		// The costume enum's number picks the sprite, so costume 2 selects CustomBossCostume2.
		if (bossBody != null) bossBody.spriteId = bossBody.GetSpriteIdByName("CustomBossCostume" + costumeNum);
	}
}
