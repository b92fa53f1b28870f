using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum RigidbodyConstraints
	{
		FreezePositionZ,
		FreezeRotation,
	}
}
