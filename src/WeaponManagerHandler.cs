using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WeaponManagerHandler
{
	public static GameObject InstantiateWeapon(GameObject iWeaponPrefab) { return default; }
	public static void RemoveWeaponGO(WeaponID iWeaponID, float iDestroyTime) { }
}
