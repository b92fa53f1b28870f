/*
 * Counters of diamonds spent, chest game plays and coins, diamonds and hearts earned, all as
 * public fields and arrays. LogIAPConvert, the only method, counts every in-app purchase
 * conversion but keeps text for the first five only.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Statistics counters sent with the player login.
/// </summary>
public class StatsHandler
{
	/// <summary>
	/// Sizes the two per-type income arrays below to the number of IncomeType values.
	/// </summary>
	public static readonly int INCOME_TYPE_COUNT = Enum.GetValues(typeof(IncomeType)).Length;
	public const int IAP_CONVERT_LOG_COUNT = 5;

	// Chest game
	public int[] chestGameTemplateDiamondSpent = new int[ChestGame.TEMPLATE_COUNT];
	public int[] chestGameTemplatePlayCount = new int[ChestGame.TEMPLATE_COUNT];
	public float[] diamondsSpentChestGameContinue = new float[ChestGame.CONTINUE_COUNT];

	// Spending
	public float diamondsSpentTotal = 0f;
	public float diamondsSpentWeaponPartsCommon = 0f;
	public float diamondsSpentWeaponPartsUnique = 0f;
	public float diamondsSpentWeaponAssembleSpeedUp = 0f;
	public float diamondsSpentStageBuy = 0f;
	public float diamondsSpentStageSpeedUp = 0f;
	public float diamondsSpentRevive = 0f;
	public float diamondsSpentChestGamePlay = 0f;
	public float diamondsSpentBossBuy = 0f;

	// IAP conversions: the first five are kept as "type:note".
	public int totalIAPConvert = 0;
	/// <summary>
	/// Five empty entries, matching IAP_CONVERT_LOG_COUNT; slots past the conversions made so far
	/// stay empty.
	/// </summary>
	public string[] iapConvertTypeAndNote = new string[] {"", "", "", "", ""};

	// Income, in total and by IncomeType
	public float totalCoinsEarnt = 0f;
	public float totalDiamondsEarnt = 0f;
	public float totalHeartsEarnt = 0f;
	public float[] diamondsEarntType = new float[INCOME_TYPE_COUNT];
	public float[] coinsEarntType = new float[INCOME_TYPE_COUNT];

	public void LogIAPConvert(IAPConvertType iIAPConvertType, string iConvertNote)
	{
		// Example: the sixth call finds totalIAPConvert at 5, stores nothing, but still raises the
		// count to 6.
		if(totalIAPConvert < IAP_CONVERT_LOG_COUNT)
		{
			iapConvertTypeAndNote[totalIAPConvert] = iIAPConvertType + ":" + iConvertNote;
		}
		totalIAPConvert++;
	}
}
