using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Turns each finger's touches into a drag of the draggable object under it, a custom-boss button
/// action, or, on empty space, a weapon of the current weapon manager.
/// </summary>
public class PlaySceneController : MonoBehaviour
{
	public const int maxFingers = 4;
	// How far from the finger an object still counts as touched, in world units.
	private const float TOUCH_RADIUS = 0.2f;

	private DraggableObject[] fingerDraggable = new DraggableObject[maxFingers + 1];
	private CustomBossButtonScript[] fingerButton = new CustomBossButtonScript[maxFingers + 1];
	private GameObject[] fingerTouchedGO = new GameObject[maxFingers + 1];
	private Vector3[] fingerBeganPos = new Vector3[maxFingers + 1];
	// The finger began on empty space, so its touches go to the weapon.
	private bool[] fingerOnWeapon = new bool[maxFingers + 1];

	void Update()
	{
		for (int i = 0; i < Input.touchCount; i++)
		{
			Touch touch = Input.GetTouch(i);
			int index = touch.fingerId;
			// Fingers past maxFingers are ignored.
			if (index < 0 || index > maxFingers)
				continue;

			Vector3 screenPos = touch.position;
			Vector3 worldPos = Camera.main.ScreenToWorldPoint(screenPos);
			worldPos.z = 0;

			if (touch.phase == TouchPhase.Began)
			{
				TouchBegan(index, screenPos, worldPos);
			}
			else if (touch.phase == TouchPhase.Moved)
			{
				TouchMoved(index, screenPos, worldPos);
			}
			else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
			{
				TouchEnded(index, screenPos, worldPos);
			}
		}
	}

	private void TouchBegan(int iIndex, Vector3 iScreenPos, Vector3 iWorldPos)
	{
		fingerBeganPos[iIndex] = iWorldPos;
		fingerDraggable[iIndex] = null;
		fingerButton[iIndex] = null;
		fingerTouchedGO[iIndex] = null;
		fingerOnWeapon[iIndex] = false;

		// The draggable object in front under the finger comes first, as a ray from the camera would take it:
		// the collider nearest the camera, and among equals the one listed last (drawn on top); then a button.
		float frontZ = float.PositiveInfinity;
		foreach (Collider touchedCollider in Physics.OverlapSphere(iWorldPos, TOUCH_RADIUS))
		{
			GameObject touchedGO = touchedCollider.gameObject;
			DraggableObject draggable = touchedGO.GetComponent<DraggableObject>();
			if (draggable != null && draggable.isDraggable)
			{
				if (touchedCollider.bounds.min.z <= frontZ)
				{
					frontZ = touchedCollider.bounds.min.z;
					fingerDraggable[iIndex] = draggable;
				}
				continue;
			}
			if (fingerTouchedGO[iIndex] == null)
			{
				fingerTouchedGO[iIndex] = touchedGO;
			}
			if (fingerButton[iIndex] == null)
			{
				fingerButton[iIndex] = touchedGO.GetComponent<CustomBossButtonScript>();
			}
		}

		if (fingerDraggable[iIndex] != null)
		{
			fingerButton[iIndex] = null;
			fingerDraggable[iIndex].touchBegan(iScreenPos);
		}
		else if (fingerButton[iIndex] != null)
		{
			fingerButton[iIndex].TouchAction(fingerButton[iIndex].gameObject, iIndex, iWorldPos, iWorldPos, CustomBossButtonScript.TouchType.OnBegan);
		}
		else
		{
			fingerOnWeapon[iIndex] = true;
			TouchWeapon(iIndex, iWorldPos, CustomBossButtonScript.TouchType.OnBegan);
		}
	}

	private void TouchMoved(int iIndex, Vector3 iScreenPos, Vector3 iWorldPos)
	{
		if (fingerDraggable[iIndex] != null)
		{
			fingerDraggable[iIndex].touchMoved(iScreenPos);
		}
		else if (fingerButton[iIndex] != null)
		{
			fingerButton[iIndex].TouchAction(fingerButton[iIndex].gameObject, iIndex, fingerBeganPos[iIndex], iWorldPos, CustomBossButtonScript.TouchType.OnMoved);
		}
		else if (fingerOnWeapon[iIndex])
		{
			TouchWeapon(iIndex, iWorldPos, CustomBossButtonScript.TouchType.OnMoved);
		}
	}

	private void TouchEnded(int iIndex, Vector3 iScreenPos, Vector3 iWorldPos)
	{
		if (fingerDraggable[iIndex] != null)
		{
			fingerDraggable[iIndex].touchEnded(iScreenPos, true);
		}
		else if (fingerButton[iIndex] != null)
		{
			fingerButton[iIndex].TouchAction(fingerButton[iIndex].gameObject, iIndex, fingerBeganPos[iIndex], iWorldPos, CustomBossButtonScript.TouchType.OnEnded);
		}
		else if (fingerOnWeapon[iIndex])
		{
			TouchWeapon(iIndex, iWorldPos, CustomBossButtonScript.TouchType.OnEnded);
		}
		fingerDraggable[iIndex] = null;
		fingerButton[iIndex] = null;
		fingerTouchedGO[iIndex] = null;
		fingerOnWeapon[iIndex] = false;
	}

	private void TouchWeapon(int iIndex, Vector3 iWorldPos, CustomBossButtonScript.TouchType iTouchType)
	{
		if (WeaponManager.current != null)
		{
			WeaponManager.current.TouchWeapon(fingerTouchedGO[iIndex], fingerBeganPos[iIndex], iWorldPos, iTouchType);
		}
	}

	/// <summary>
	/// The finger dragging iOld drags iNew from now on; the caller begins the new drag itself.
	/// </summary>
	public void SwapDraggableObject(DraggableObject iOld, DraggableObject iNew)
	{
		for (int i = 0; i <= maxFingers; i++)
		{
			if (fingerDraggable[i] == iOld)
			{
				fingerDraggable[i] = iNew;
			}
		}
	}
}
