// Stand-in for EZ GUI's UIButton. Host: Tap() delivers a tap (or another pointer event) to the
// delegates added with AddInputDelegate.
using UnityEngine;

public class UIButton : MonoBehaviour
{
	private EZInputDelegate inputDelegate;

	public void AddInputDelegate(EZInputDelegate iDelegate)
	{
		inputDelegate += iDelegate;
	}

	public void Tap(POINTER_INFO.INPUT_EVENT iEvent = POINTER_INFO.INPUT_EVENT.TAP)
	{
		POINTER_INFO ptr = new POINTER_INFO();
		ptr.evt = iEvent;
		if (inputDelegate != null) inputDelegate(ref ptr);
	}
}
