/*
 * Sets up one shop item for a boss from its BossInfo: the icon, the localized name and, while
 * locked, a dimmed icon with its diamond or coin price. Unlocked items show only the regular icon.
 * Taps on the click area report the item's bossID to the listener given to InitScript.
 * UpdateLanguage and PlayUnlockBossAnimation refresh the item after a language change or a
 * purchase.
 */
using UnityEngine;

public class BossMenuItemScript : MonoBehaviour {
	
	public delegate void BossMenuItemClickedDelegate(BossID iBossID);
	public BossMenuItemClickedDelegate bossMenuItemClickedDelegate;
	
	public tk2dSprite bossIcon;
	public SpriteText bossName;
	public tk2dSprite costIcon;
	public SpriteText costLabel;
	public UIButton clickArea;
	
	public BossID bossID = BossID.None;

	//=============================================================
	
	public void InitScript(BossID iBossID, BossMenuItemClickedDelegate iBossMenuItemClickedDelegate)
	{
		BossInfo currentBossInfo = GameModel.instance.GetBossInfo(iBossID);
		// Returning here leaves bossID at None and adds no click handler, so the item does not
		// report taps.
		if (currentBossInfo == null)
		{
			Debug.LogError("GH: BossScript.InitScript: Missing Boss info: " + iBossID); 
			return;
		}
		
		bossID = iBossID;
		
		GHTool.ChangeSprite(bossIcon.gameObject, "hudStore" + iBossID);
		
		bossName.Text = currentBossInfo.GetBossName();
	
		if (currentBossInfo.bossPurchaseState == BossPurchaseState.Locked)
		{
			
			bossIcon.color = GHConst.COLOR_DISABLED;
			costIcon.color = GHConst.COLOR_REGULAR;
			FontModel fontModel = GameModel.instance.fontModel;
			
			// A positive diamond price takes precedence over the coin price. When both are zero,
			// the label and cost icon keep whatever they already showed.
			if (currentBossInfo.costDiamond > 0)
			{
				costLabel.Text = currentBossInfo.costDiamond.ToString();
				costLabel.Color = GHConst.COLOR_REGULAR;
				costLabel.SetFont(fontModel.diamondFatFont, fontModel.diamondFatMaterial);
				GHTool.ChangeSprite(costIcon.gameObject, "hudDiamondIcon");
			}
			else if (currentBossInfo.costCoin > 0)
			{
				costLabel.Text = currentBossInfo.costCoin.ToString();
				costLabel.Color = GHConst.COLOR_REGULAR;
				GHTool.ChangeSprite(costIcon.gameObject, "hudCoinIcon");
			}
		}
		else if (currentBossInfo.bossPurchaseState == BossPurchaseState.Unlocked)
		{
			UnlockBossMenuIcon();
		}
		
		clickArea.AddInputDelegate(ClickBossMenuItemAction);
		bossMenuItemClickedDelegate += iBossMenuItemClickedDelegate;
	}
	
	void ClickBossMenuItemAction(ref POINTER_INFO ptr) 
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP && bossMenuItemClickedDelegate != null)
		{
			bossMenuItemClickedDelegate(bossID);
		}
	}
	
	public void UnlockBossMenuIcon()
	{
			bossIcon.color = GHConst.COLOR_REGULAR;
			costIcon.color = GHConst.COLOR_HIDDEN;
			costLabel.Color = GHConst.COLOR_HIDDEN;
	}

	public void PlayUnlockBossAnimation()
	{
		UnlockBossMenuIcon();
		GHTool.PlaySound(Sound.soundPurchase);
	}
	
	public void UpdateLanguage()
	{
		// The text is cleared before the font is changed, then the name is read again in the new
		// language.
		bossName.Text = string.Empty;

		FontModel fontModel = GameModel.instance.fontModel;
		fontModel.SetHUDBossIconFont(bossName);
		
		BossInfo currentBossInfo = GameModel.instance.GetBossInfo(bossID);
		bossName.Text = currentBossInfo.GetBossName();
	}
}
