using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioSource : Component
	{
		/// <summary>Recorded in Host.playedSounds, not heard.</summary>
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { }
	}
}
