using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ServerVars
{
	public float boosDefaultHP;
	public float serverVarsCheckWait;
	public string latestVersion;
	public int iapPromotionMaxCount;
	public DateTime iapPromotionStartTime;
	public float iapPromotionPercentage;
	public float firstTimeBonusPercentage;
	public float iapPromotionDurationInHours;
	public int coins1Amount;
	public int coins2Amount;
	public int coins3Amount;
	public int coins4Amount;
	public int coins5Amount;
	public int coins6Amount;
	public int diamonds1Amount;
	public int diamonds2Amount;
	public int diamonds3Amount;
	public int diamonds4Amount;
	public int diamonds5Amount;
	public int diamonds6Amount;
	public float defaultCoins1Cost;
	public float defaultCoins2Cost;
	public float defaultCoins3Cost;
	public float defaultCoins4Cost;
	public float defaultCoins5Cost;
	public float defaultCoins6Cost;
	public float defaultDiamonds1Cost;
	public float defaultDiamonds2Cost;
	public float defaultDiamonds3Cost;
	public float defaultDiamonds4Cost;
	public float defaultDiamonds5Cost;
	public float defaultDiamonds6Cost;
	public void LoadServerVarsFromServer(Hashtable iResponseData) { }
}
