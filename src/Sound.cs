/// <summary>
/// Sound effect names: a purchase sound and two punch sounds.
/// </summary>
public enum Sound
{
	soundPurchase,
	soundPunch1,
	soundPunch2,
}
