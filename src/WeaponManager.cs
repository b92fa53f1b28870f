using UnityEngine;
using System.Collections;

/// <summary>
/// Makes the selected weapon from the player's touches: a touch that ends throws a new weapon from
/// where it ended along the swipe; a slash weapon follows the finger instead.
/// </summary>
public class WeaponManager : MonoBehaviour
{
	// The manager whose weapon the player is using; the touch controller talks to it.
	public static WeaponManager current;

	public GameObject weaponPrefab;
	public WeaponID weaponID;
	public int[] maximumCount = new int[]{1, 1};
	public bool maxCountPreventsCreation;
	public bool tapToAutoAim;
	public float launchForce = 10.0f;
	public int weaponLevel;

	protected int currentWeaponCount;
	protected WeaponScript currentWeapon;

	void OnEnable()
	{
		current = this;
	}

	/// <summary>
	/// A touch on empty space. With a live slash weapon the touch drags it: it slashes while the
	/// touch lasts and each move is a slash step. Otherwise a touch that ends makes a new weapon.
	/// </summary>
	public void TouchWeapon(GameObject iTouchedGO, Vector3 iBeganPos, Vector3 iCurrentPos, TouchType iTouchType)
	{
		SlashWeaponScript slashWeapon = currentWeapon as SlashWeaponScript;

		if(slashWeapon != null)
		{
			slashWeapon.isSlashing = iTouchType != TouchType.OnEnded;
			if(iTouchType == TouchType.OnMoved)
			{
				slashWeapon.DoSlash(iTouchedGO, iBeganPos, iCurrentPos);
			}
		}
		else if(iTouchType == TouchType.OnEnded)
		{
			currentWeapon = CreateWeapon(iTouchedGO, iBeganPos, iCurrentPos, launchForce, iTouchType);
		}
	}

	protected int GetWeaponLevel()
	{
		return weaponLevel;
	}

	protected virtual WeaponScript CreateWeapon(GameObject iTouchedGO, Vector3 iBeganPos, Vector3 iEndedPos, float iLaunchForce, TouchType iTouchType)
	{
		int level = GetWeaponLevel();

		// At the limit, the oldest weapon makes room unless the limit prevents creation.
		if(currentWeaponCount >= maximumCount[level])
		{
			if(maxCountPreventsCreation)
			{
				return null;
			}
			WeaponManagerHandler.RemoveWeaponGO(weaponID, weaponPrefab.GetComponent<WeaponScript>().destroyTime);
			currentWeaponCount--;
		}

		GameObject go = WeaponManagerHandler.InstantiateWeapon(weaponPrefab);
		WeaponScript ws = go.GetComponent<WeaponScript>();
		ws.destroyWeaponDelegate += DestroyWeaponHandler;
		currentWeaponCount++;

		ws.InitWeaponScript(iTouchedGO, iEndedPos, (WeaponLevel)level);
		LaunchWeapon(ws, iEndedPos - iBeganPos, iLaunchForce, tapToAutoAim);

		return ws;
	}

	protected void LaunchWeapon(WeaponScript iWeaponScript, Vector3 iDirection, float iLaunchForce, bool iTapToAutoAim)
	{
		Rigidbody body = iWeaponScript.rigidbody;
		if(body == null)
		{
			return;
		}

		// A tap gives no direction: with auto-aim the weapon is thrown at the boss's body.
		if(iTapToAutoAim && iDirection.sqrMagnitude < 0.01f && PlayScene.instance != null && PlayScene.instance.GetBoss() != null)
		{
			iDirection = PlayScene.instance.GetBoss().body.transform.position - iWeaponScript.transform.position;
		}
		iDirection.z = 0;

		body.velocity = iDirection*iLaunchForce;
	}

	protected void DestroyWeaponHandler()
	{
		currentWeaponCount--;
	}
}
