/// <summary>
/// Saved data handed to IAPHandler.InitScript; a fresh one is a first start.
/// </summary>
public class SaveFile
{
	public float[] savedIAPPrice = new float[GHConst.IAP_ITEM_COUNT];
	public string[] savedIAPFormattedPrice = new string[GHConst.IAP_ITEM_COUNT];
	public string savedIAPCurrencySymbol = string.Empty;
	public string savedIAPCurrencyCode = string.Empty;
	public bool canDoFirstTimeBonus = true;
	public bool isDoingFirstTimeBonus = false;
	public int iapPromotionCountLeft = 0;
	public string[] allStoredReceipts = null;
	public bool previousReceiptsStored = false;
}
