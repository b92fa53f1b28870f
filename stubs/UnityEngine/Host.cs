// Stand-in for the Unity engine's own player loop, physics callbacks and OS: the calls the host
// program (example/ and tests/) makes to drive the scripts. Not part of Unity's API.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct PlayedSound
	{
		public string clipName;
		public Vector3 position;
		public float volume;
	}

	public static class Host
	{
		/// <summary>Every sound played since the last Reset, in order.</summary>
		public static List<PlayedSound> playedSounds = new List<PlayedSound>();

		/// <summary>Empties the scene and the Resources registry, clears input, sounds and the clock, and puts Application, SystemInfo and Screen back to their defaults.</summary>
		public static void Reset() { }

		/// <summary>A new object that is not in the scene (a prefab): none of its components get messages.</summary>
		public static GameObject NewPrefab(string iName) { return default; }

		/// <summary>Runs one frame of iDeltaTime simulated seconds.</summary>
		public static void Frame(float iDeltaTime = 1f / 30f) { }

		/// <summary>Runs frames until iSeconds of simulated time have passed.</summary>
		public static void Run(float iSeconds, float iDeltaTime = 1f / 30f) { }

		/// <summary>Runs frames until iCondition holds or iMaxRealSeconds of real time pass (real HTTP needs real time); returns iCondition().</summary>
		public static bool RunUntil(Func<bool> iCondition, float iMaxRealSeconds = 10f, float iDeltaTime = 1f / 30f) { return default; }

		/// <summary>What physics sends: OnCollisionEnter to iSelf's components, with a Collision about iOther.</summary>
		public static void Collide(GameObject iSelf, GameObject iOther, Vector3 iRelativeVelocity, Collider iThisCollider = null) { }

		public static void TriggerEnter(GameObject iSelf, Collider iOther) { }
		public static void TriggerStay(GameObject iSelf, Collider iOther) { }
		public static void TriggerExit(GameObject iSelf, Collider iOther) { }

		/// <summary>Sets the touches that Input reports from the next frame on.</summary>
		public static void SetTouches(params Touch[] iTouches) { }
	}
}
