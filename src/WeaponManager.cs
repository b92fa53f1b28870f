using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WeaponManager : MonoBehaviour
{
	public GameObject weaponPrefab;
	public WeaponID weaponID;
	public int[] maximumCount;
	public bool maxCountPreventsCreation;
	public bool tapToAutoAim;
	protected int currentWeaponCount;
	protected int GetWeaponLevel() { return default; }
	protected virtual WeaponScript CreateWeapon(GameObject iTouchedGO, Vector3 iBeganPos, Vector3 iEndedPos, float iLaunchForce, TouchType iTouchType) { return default; }
	protected void LaunchWeapon(WeaponScript iWeaponScript, Vector3 iDirection, float iLaunchForce, bool iTapToAutoAim) { }
	protected void DestroyWeaponHandler() { }
}
