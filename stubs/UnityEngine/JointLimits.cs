using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct JointLimits
	{
		public float min;
		public float max;
	}
}
