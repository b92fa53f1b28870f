using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class ParticleEmitter : Component
	{
		public bool emit { get; set; }
	}
}
