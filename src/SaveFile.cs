using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SaveFile
{
	public float[] savedIAPPrice;
	public string[] savedIAPFormattedPrice;
	public string savedIAPCurrencySymbol;
	public string savedIAPCurrencyCode;
	public bool canDoFirstTimeBonus;
	public bool isDoingFirstTimeBonus;
	public int iapPromotionCountLeft;
	public string[] allStoredReceipts;
	public bool previousReceiptsStored;
}
