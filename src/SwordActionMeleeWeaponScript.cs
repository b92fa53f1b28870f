using UnityEngine;
using System.Collections;

/// <summary>
/// A melee weapon swung by the finger: its drag is watched each frame, OnDragBegin when it starts,
/// OnDragMoved while it lasts, and the drag state undone when it ends.
/// </summary>
public class SwordActionMeleeWeaponScript : MeleeWeaponScript
{
	public bool IsBeingDragged;
	protected bool useRotationAction = true;

	protected override void Update()
	{
		base.Update();

		if(dragScript != null && dragScript.isBeingDragged)
		{
			if(!IsBeingDragged)
			{
				OnDragBegin();
			}
			OnDragMoved();
		}
		else if(IsBeingDragged)
		{
			IsBeingDragged = false;
			rigidbody.constraints = RigidbodyConstraints.None;
		}
	}

	protected virtual void OnDragBegin()
	{
		IsBeingDragged = true;
	}

	protected virtual void OnDragMoved()
	{
	}
}
