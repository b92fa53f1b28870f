/// <summary>
/// The kinds of device the game runs on, sent with the player login.
/// </summary>
public enum DeviceType
{
	IPhone,
	IPad,
	Android,
	Other,
}
