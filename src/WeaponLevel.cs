/// <summary>
/// Levels 0 and 1, used as indexes into per-level weapon arrays like damage.
/// </summary>
public enum WeaponLevel
{
	Level1,
	Level2,
}
