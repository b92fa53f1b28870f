using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CustomBossButtonScript : MonoBehaviour
{
	public enum TouchType { OnBegan, OnMoved, OnEnded }
	public virtual void TouchAction(GameObject iTouchedGO, int index, Vector3 iBeganPos, Vector3 iCurrentPos, CustomBossButtonScript.TouchType iTouchType) { }
}
