using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A custom-boss screen object that takes touches from PlaySceneController. Declares no Start or
/// OnDestroy: the subclasses have their own.
/// </summary>
public class CustomBossButtonScript : MonoBehaviour
{
	public enum TouchType { OnBegan, OnMoved, OnEnded }

	/// <summary>
	/// A finger (index 0..PlaySceneController.maxFingers) began, moved or ended on this object;
	/// positions are in world units.
	/// </summary>
	public virtual void TouchAction(GameObject iTouchedGO, int index, Vector3 iBeganPos, Vector3 iCurrentPos, CustomBossButtonScript.TouchType iTouchType)
	{
	}
}
