using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public struct POINTER_INFO
{
	public enum INPUT_EVENT { TAP }
	public POINTER_INFO.INPUT_EVENT evt;
}
