/// <summary>
/// Identifies a stage for Stage.stageID; Stage1 is the only value.
/// </summary>
public enum StageID
{
	Stage1,
}
