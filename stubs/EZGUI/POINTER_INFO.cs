// Stand-in for EZ GUI's POINTER_INFO: what an input delegate receives.
public struct POINTER_INFO
{
	public enum INPUT_EVENT { NO_CHANGE, PRESS, RELEASE, TAP }
	public INPUT_EVENT evt;
}
