/// <summary>
/// Marks each boss part; every value, None included, gets a wound prefab.
/// </summary>
public enum BodyPartType
{
	None,
	Head,
	Body,
	LeftHand,
	RightHand,
	LeftFoot,
	RightFoot,
}
