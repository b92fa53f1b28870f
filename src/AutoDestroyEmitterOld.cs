using UnityEngine;
using System.Collections;

/// <summary>
/// This script allows you to self destroy the object after a certain time
/// as well as stop emitting particles after a certain time
/// 
/// Give the stop emit timer a value, and the script will cut off the particle emiting after the set amount of time
/// Give the destory timer a value, and the script will self destroy after the set amount of time
/// </summary>
public class AutoDestroyEmitterOld : MonoBehaviour 
{
	public float stopEmitTime = 1f; //when the particles will stop emiting
	public float destroyTimeAfterStopEmit = 3f; //destroy object this long after particles have stopped
	
	void Start ()
	{
		StartCoroutine("destoryObject");	
	}	
	
	/// <summary>
	/// Waits stopEmitTime, turns off emission, then waits destroyTimeAfterStopEmit; the defaults
	/// destroy the object 4 seconds after Start.
	/// </summary>
	IEnumerator destoryObject()
	{
		yield return new WaitForSeconds(stopEmitTime);
		particleEmitter.emit = false;
		yield return new WaitForSeconds(destroyTimeAfterStopEmit);
		Destroy(gameObject);
	}
	
	//reset emit
	public void ResetStopEmitTimer(float newEmitTime)
	{
		// Restarting the coroutine starts the whole clock over from the stop-emit wait, not from
		// where it had reached.
		stopEmitTime = newEmitTime;
		StopCoroutine("destoryObject");
		StartCoroutine("destoryObject");
	}
	
	//call to start clock over
	public void ResetStopEmitTimer()
	{
		StopCoroutine("destoryObject");
		StartCoroutine("destoryObject");
	}
}
