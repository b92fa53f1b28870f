/// <summary>
/// Where coins and diamonds came from; the names are the server's income keys.
/// </summary>
public enum IncomeType
{
	IAP,
	DailyReward,
	Crown,
}
