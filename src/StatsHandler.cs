using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StatsHandler
{
	public const int INCOME_TYPE_COUNT = 0;
	public int[] chestGameTemplateDiamondSpent;
	public int[] chestGameTemplatePlayCount;
	public float diamondsSpentTotal;
	public float diamondsSpentWeaponPartsCommon;
	public float diamondsSpentWeaponPartsUnique;
	public float diamondsSpentWeaponAssembleSpeedUp;
	public float diamondsSpentStageBuy;
	public float diamondsSpentStageSpeedUp;
	public float diamondsSpentRevive;
	public float diamondsSpentChestGamePlay;
	public float diamondsSpentBossBuy;
	public float[] diamondsSpentChestGameContinue;
	public int totalIAPConvert;
	public string[] iapConvertTypeAndNote;
	public float totalCoinsEarnt;
	public float totalDiamondsEarnt;
	public float totalHeartsEarnt;
	public float[] diamondsEarntType;
	public float[] coinsEarntType;
	public void LogIAPConvert(IAPConvertType iIAPConvertType, string iConvertNote) { }
}
