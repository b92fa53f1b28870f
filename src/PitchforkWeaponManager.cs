/*
 * Creates up to three pitchforks, each from its own prefab. The live ones are tracked in p1 to p3,
 * so an empty slot is refilled first. Slots 2 and 3 count as free only when the level's
 * maximumCount allows that many.
 */
using UnityEngine;

public class PitchforkWeaponManager : WeaponManager
{
    public GameObject pitchfork2Prefab;
    public GameObject pitchfork3Prefab;

    private GameObject p1;
    private GameObject p2;
    private GameObject p3;

    protected override WeaponScript CreateWeapon( GameObject iTouchedGO, Vector3 iBeganPos, Vector3 iEndedPos, float iLaunchForce, TouchType iTouchType)
    {
        WeaponScript ws = null;
        
        int level = GetWeaponLevel();

		bool p1Null = p1 == null;
		// p2 is considered only once p1 exists, and p3 only once p2 exists, so slots fill in
		// order. With maximumCount 2, p3 is never created.
		bool p2Null = !p1Null && p2 == null && maximumCount[level] >= 2;
		bool p3Null = !p1Null && !p2Null && p3 == null && maximumCount[level] >= 3;
	
    	bool createNew = p1Null || p2Null || p3Null;
		
        // When a slot is free but the count is at the level's cap, a weapon of this type is passed
        // to RemoveWeaponGO with the prefab's destroyTime, and the count is lowered before
        // creating.
        if( createNew &&
            currentWeaponCount >= maximumCount[ level ] &&
            maxCountPreventsCreation == false &&
            weaponPrefab.GetComponent<WeaponScript>() != null )
        {
            WeaponManagerHandler.RemoveWeaponGO(weaponID, weaponPrefab.GetComponent<WeaponScript>().destroyTime);
            currentWeaponCount--;
        }
        
        if(createNew)
        {
	        GameObject go = null;
	        
	        if(p1Null)
	        {
	        	go = WeaponManagerHandler.InstantiateWeapon(weaponPrefab);
				p1 = go;
			}
			else if(p2Null)
	        {
	        	go = WeaponManagerHandler.InstantiateWeapon(pitchfork2Prefab);
				p2 = go;
			}
			else if(p3Null)
	        {
	        	go = WeaponManagerHandler.InstantiateWeapon(pitchfork3Prefab);
				p3 = go;
			}
	        
	        if( go != null )
	        {
	            // Create draggable weapon
	            ws = go.GetComponent<WeaponScript>();

	            ws.destroyWeaponDelegate += DestroyWeaponHandler;
	            
	            currentWeaponCount++;
	
	            // Create Weapon
				ws.InitWeaponScript( iTouchedGO, iEndedPos, (WeaponLevel)GetWeaponLevel() );
	            // The swipe from the begin position to the end position sets the launch direction.
	            LaunchWeapon(ws, iEndedPos - iBeganPos, iLaunchForce, tapToAutoAim);
	        }
        }
        
        return ws;
    }
}
