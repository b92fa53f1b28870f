using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SlashWeaponScript : WeaponScript
{
	protected bool isSlashing;
	protected float explosionCoolDownTimer;
	public float explosionCoolDown;
	public bool canOnlySlashBoss;
	public Vector2 dragOffset;
	public virtual void DoSlash(GameObject iTouchedGO, Vector3 iBeganPos, Vector3 iEndedPos) { }
	protected virtual void OnTriggerEnter(Collider iCollider) { }
}
