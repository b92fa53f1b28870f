using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A wound on a body part: its level, its image, and the timer that removes it.
/// </summary>
public class WoundScript : MonoBehaviour
{
	public int woundLevel;
	// The worst a wound gets; levels run from 0 to this.
	public int maxWoundLevel = 2;
	private float woundDestroyTime;

	/// <summary>
	/// Shows the sprite named "<WoundID>_<level>", e.g. "Cut_1"; a missing one leaves the sprite as it is.
	/// </summary>
	public void SetWoundImage(WoundID iWoundID, int iWoundLevel)
	{
		woundLevel = iWoundLevel;
		tk2dSprite woundSprite = gameObject.GetComponent<tk2dSprite>();
		int spriteID = woundSprite.GetSpriteIdByName(iWoundID.ToString() + "_" + iWoundLevel);
		if (spriteID != 0)
		{
			woundSprite.spriteId = spriteID;
		}
	}

	public bool CheckIfWoundHasMoreLevel()
	{
		return woundLevel < maxWoundLevel;
	}

	public void SetWoundDestroyTime(float iDuration)
	{
		woundDestroyTime = iDuration;
		ResetWoundDestroyTimer();
	}

	/// <summary>
	/// Starts the countdown again from the full time; a wound with no time set stays.
	/// </summary>
	public void ResetWoundDestroyTimer()
	{
		if (woundDestroyTime > 0)
		{
			StopCoroutine("DestroyWoundSoon");
			StartCoroutine("DestroyWoundSoon");
		}
	}

	private IEnumerator DestroyWoundSoon()
	{
		yield return new WaitForSeconds(woundDestroyTime);
		Destroy(gameObject);
	}
}
