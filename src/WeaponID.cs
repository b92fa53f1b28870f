/// <summary>
/// Weapon kinds; WeaponManagerHandler finds the oldest live weapon of one by this.
/// </summary>
public enum WeaponID
{
	None,
	Pitchfork,
	Plank,
	Pipe,
	PepperSpray,
	PassThrough,
	Plates,
}
