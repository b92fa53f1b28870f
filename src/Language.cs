/// <summary>
/// Supported languages; localized string arrays are indexed in this order.
/// </summary>
public enum Language
{
	English,
	Spanish,
}
