/// <summary>
/// Holds one boss's shop data: its ID, coin and diamond prices, required level and stage, purchase
/// state, and per-language titles and descriptions. The setters are private, so after construction
/// only UnlockBoss changes the purchase state. Names and descriptions are looked up by casting
/// GameModel.language to an index, so each array needs an entry for every language.
/// </summary>
public class BossInfo {
	
	public delegate void BossUnlockedDelegate(BossID iBossID);
	public static BossUnlockedDelegate bossUnlockedDelegate;

	public BossInfo(BossID iBossID, float iCostCoin, float iCostDiamond, int iRequiredLevel, StageID iRequiredStage, BossPurchaseState iBossPurchaseState, string[] iTitle)
	{
		bossID = iBossID;
		costCoin = iCostCoin;
		costDiamond = iCostDiamond;
		reqLevel = iRequiredLevel;
		reqStage = iRequiredStage;
		bossPurchaseState = iBossPurchaseState;
		title = iTitle;
		
		description = new string[GHConst.LANGUAGE_COUNT];
	}
	
	public string GetBossName()
	{	
		return title[((int)GameModel.language)];
	}
	
	public string GetBossDescription()
	{
		GHTool.Log("Boss description");
		return description[((int)GameModel.language)];
	}

	public BossID bossID
	{
		get;
		private set;
	}

	public float costCoin
	{
		get;
		private set;
	}

	public float costDiamond
	{
		get;
		private set;
	}

	public int reqLevel
	{
		get;
		private set;
	}

	public StageID reqStage
	{
		get;
		private set;
	}

	public BossPurchaseState bossPurchaseState
	{
		get;
		private set;
	}

	public string[] title
	{
		get;
		private set;
	}

	public string[] description
	{
		get;
		private set;
	}
	
	//=============================================================
	
	public void UnlockBoss()
	{
		// The state changes before the static delegate fires, so listeners already see Unlocked.
		bossPurchaseState = BossPurchaseState.Unlocked;
		if(bossUnlockedDelegate != null)
		{
			bossUnlockedDelegate(bossID); 
		}	
	}
	
}
