using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WeaponScript : MonoBehaviour
{
	public delegate void DestroyWeaponDelegate();
	public WeaponScript.DestroyWeaponDelegate destroyWeaponDelegate;
	public float destroyTime;
	public int weaponLevelInInt;
	public GameObject[] explosionPSOnBossPrefab;
	public float explosionForce;
	public float explosionTorque;
	public float explosionRadius;
	public float explosionUpwardMult;
	public AudioClip[] collideBossSounds;
	protected virtual void Start() { }
	protected virtual void Update() { }
	protected virtual void OnDestroy() { }
	public void InitWeaponScript(GameObject iTouchedGO, Vector3 iPosition, WeaponLevel iWeaponLevel) { }
	public void DestroyWeapon() { }
	public void DoExplosion(Vector3 iPosition) { }
	public void DoExplosion(GameObject iExplosionPrefab, float iForce, float iTorque, float iRadius, float iUpwardMult, Vector3 iPosition) { }
	public void SendBossDamage(Collider iCollider) { }
	public void SendBossDamage(BodyPart iBodyPart) { }
}
