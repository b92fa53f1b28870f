/// <summary>
/// What led to a purchase, logged with it.
/// </summary>
public enum IAPConvertType
{
	Bank,
	Restore,
}
