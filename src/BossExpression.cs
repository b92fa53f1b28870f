/// <summary>
/// The head's expressions; each is shown by a sprite "Expression_<name>_<level>".
/// </summary>
public enum BossExpression
{
	None,
	Normal,
	Hurt,
	Scared,
	Cry,
	Dead,
}
