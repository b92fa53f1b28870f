/// <summary>
/// Boss kinds; the scene registers a "Boss/&lt;name&gt;" prefab for the first three.
/// </summary>
public enum BossID
{
	BossJoeTeacher,
	BossJack,
	BossCustom,
	BossEdit,
	None,
}
