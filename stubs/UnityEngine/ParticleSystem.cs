using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		public bool enableEmission { get; set; }
		public void Play() { }
	}
}
