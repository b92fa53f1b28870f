using UnityEngine;
using System.Collections;

/// <summary>
/// For objects with Audio Source that play on loop
/// </summary>
public class AudioRepeatScript : MonoBehaviour 
{
	public bool playSoundOnStart;
	public AudioClip repeatSound;
	public float volume = 1;
	public bool playAtTransform;

	public float repeateGap = 0.4f;
	private bool isPlaying;



	private IEnumerator PlaySound() 
	{
		// Infinite loop
		while(gameObject.active) 
		{
			if(playAtTransform) {
				GHTool.PlaySound(repeatSound, transform.position, volume);	
			}else{
				GHTool.PlaySound(repeatSound, volume);	
			}
			yield return new WaitForSeconds(repeateGap);	
		}	
		yield return null;
	}

    public void StartLoop() 
	{
		isPlaying = true;
		// The loop is stopped before it starts, so calling StartLoop twice never leaves two loops
		// playing.
		StopCoroutine("PlaySound");
		StartCoroutine("PlaySound");
	}
	public void StopLoop() 
	{
		isPlaying = false;
		StopCoroutine("PlaySound");
	}
	void Start() 
	{
		if(playSoundOnStart) {
			StartLoop();	
		}
	}

	// Update is called once per frame
	void Update() 
	{
		
	}

	/// <summary>
	/// Reports the last StartLoop or StopLoop call, not whether a clip is sounding right now.
	/// </summary>
	public bool IsPlaying()
	{
		return isPlaying;
	}
}
