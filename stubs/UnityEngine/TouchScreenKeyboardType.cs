using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchScreenKeyboardType
	{
		NamePhonePad,
	}
}
