/// <summary>
/// Wound a weapon leaves; its name prefixes wound sprite names.
/// </summary>
public enum WoundID
{
	NoWound,
	Bruise,
	Cut,
}
