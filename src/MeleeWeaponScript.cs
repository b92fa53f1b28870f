using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MeleeWeaponScript : WeaponScript
{
	protected Transform theTransform;
	protected DraggableObject dragScript;
	protected bool hasCollidedBoss;
	public float hitBossVelocitySquare;
	public float hitWallVelocitySquare;
	public GameObject[] explosionPSOnWallPrefab;
	public AudioClip[] collideWallSounds;
	protected virtual void OnCollisionEnter(Collision iCollision) { }
	protected IEnumerator RunHitCoolDownTimer() { return default; }
	protected void SendBossMeleeDamage(Collision iCollision, bool iIsBeingDragged) { }
	protected GameObject GetExplosionPrefabOnBoss() { return default; }
}
