using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SwordActionMeleeWeaponScript : MeleeWeaponScript
{
	public bool IsBeingDragged;
	protected bool useRotationAction;
	protected virtual void OnDragBegin() { }
	protected virtual void OnDragMoved() { }
}
