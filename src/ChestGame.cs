/// <summary>
/// The chest game's sizes, as its statistics count them.
/// </summary>
public class ChestGame
{
	public const int TEMPLATE_COUNT = 3;
	public const int CONTINUE_COUNT = 3;
}
