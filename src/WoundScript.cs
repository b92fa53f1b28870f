using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WoundScript : MonoBehaviour
{
	public int woundLevel;
	public void SetWoundImage(WoundID iWoundID, int iWoundLevel) { }
	public void SetWoundDestroyTime(float iDuration) { }
	public bool CheckIfWoundHasMoreLevel() { return default; }
	public void ResetWoundDestroyTimer() { }
}
