using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Makes weapons and keeps the live ones in the order they were made, so the oldest of a kind can
/// make room for a new one.
/// </summary>
public class WeaponManagerHandler
{
	private static List<WeaponScript> liveWeapons = new List<WeaponScript>();

	public static GameObject InstantiateWeapon(GameObject iWeaponPrefab)
	{
		if(iWeaponPrefab == null)
		{
			return null;
		}

		GameObject go = Object.Instantiate(iWeaponPrefab) as GameObject;
		liveWeapons.Add(go.GetComponent<WeaponScript>());

		return go;
	}

	/// <summary>
	/// Removes the oldest live weapon of that ID after iDestroyTime (at once if 0). Its manager has
	/// counted it off already, so it goes without telling the manager.
	/// </summary>
	public static void RemoveWeaponGO(WeaponID iWeaponID, float iDestroyTime)
	{
		liveWeapons.RemoveAll(ws => ws == null);

		WeaponScript oldest = liveWeapons.Find(ws => ws.weaponID == iWeaponID);
		if(oldest == null)
		{
			return;
		}

		liveWeapons.Remove(oldest);
		oldest.destroyWeaponDelegate = null;
		Object.Destroy(oldest.gameObject, iDestroyTime);
	}
}
