/*
 * Spawns, tracks, moves and removes boss characters for the play scene, and keeps one of them as
 * the current boss. SpawnBoss loads a prefab by boss ID from Resources, instantiates it, sets its
 * HP, adds it to allBosses and gives it the shared effect prefabs and sound held here. SwitchBoss
 * passes the old boss's HP on to its replacement. ResetBosses starts coroutines that wait for the
 * stage to load, then respawn a living boss or move a dead one. A negative HP stored by
 * RememberBossHP makes the respawn coroutine kill the boss it spawns.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BossHandler : MonoBehaviour {
	
	public GameObject bossJoePrefab;
	public GameObject bossJackPrefab;
	public GameObject talkBubblePrefab;
	public GameObject psDizzyPrefab;
	public GameObject psPukePrefab;
	public GameObject psSpawnPrefab;
	public GameObject psFatFoodExplodePrefab;
	public GameObject psExplodePrefab;
	public GameObject bossGutsPrefab;
	public GameObject psTearsPrefab;
	public GameObject bossZitPrefab;
	public GameObject bossBulletHolePrefab;

	public GameObject bossElectrifiedHeadPrefab;
	public GameObject bossElectrifiedBodyPrefab;
	public GameObject bossElectrifiedRightHandPrefab;
	public GameObject bossElectrifiedRightFootPrefab;

	public GameObject limbSeveredPS;											// particle system for splits particles emitted upon limb sever
	public GameObject limbSeveredPSSmall;											// particle system for splits particles emitted upon limb sever
	public GameObject limbSeveredPSLimb;											// particle system for splits particles emitted upon limb sever

	public AudioClip fruitNinjaExplosion;
    public GameObject iceBlockPrefab;
	
	private List<BossScript> allBosses = new List<BossScript>();
	
    private BossScript currentBoss;
    /// <summary>
    /// HP saved by RememberBossHP, with -10000 marking a dead boss; SpawnNewBossInStage reads it to
    /// decide whether to kill the boss it respawns.
    /// </summary>
    private float currentHP; 

    public BossScript GetCurrentBoss()
    {
        if (currentBoss == null)
        {
            print("GET CURRENT BOSS = NULL");
        }
        return currentBoss;
    }

    public BossScript GetBoss()
    {
        return currentBoss;    
    }
	
	public float GetDefaultMaxHP()
	{
		return GameModel.instance.serverVars.boosDefaultHP;
	}

    public void RememberBossHP()
    {
        if (currentBoss == null)
        {
            Debug.LogWarning("BossScript is NULL!");
            return;
        }

        currentHP = currentBoss.currentHP;
        if (currentBoss.IsBossDead())
        {
            // A large fixed negative value, so the later check this.currentHP < 0 holds even if
            // the dead boss's own HP was not below zero.
            currentHP = -10000f;
        }
    }

	//// NEW BOSS SYSTEM

    public GameObject GetBossPrefab(BossID iBossID)
    {
        // Resources.Load returns null when no asset exists at Boss/<enum name>, and the as cast
        // gives null for an asset that is not a GameObject; SpawnBoss checks for this.
        return Resources.Load("Boss/" + iBossID.ToString()) as GameObject;
    }
    

    /// <summary>
    /// Both kinematic helpers go through GetCurrentBoss, so they throw a NullReferenceException
    /// when currentBoss is null.
    /// </summary>
    public void MakeBossKinematic()
    {
        GetCurrentBoss().MakeBossKinematic(true);
    }
    public void MakeBossNotKinematic()
    {
        GetCurrentBoss().MakeBossKinematic(false);
    }

    public void ReviveBoss()
    {
        if (currentBoss == null)
        {
            Debug.LogWarning("BossScript is NULL!");
            return;
        }
        currentBoss.ReviveBoss();
    }
 
	public BossScript SwitchBoss(BossID iBossID, Vector3 iSpawnPos)
	{
		// With no current boss the new one starts at the default max HP. Otherwise it takes the
		// old boss's HP, so a boss at 35 HP is replaced by one at 35 HP.
		float oldHP = GetDefaultMaxHP();
		if (currentBoss != null) 
		{
			oldHP = currentBoss.currentHP;
		}
        // The old boss is captured before spawning because SpawnBoss overwrites currentBoss.
        // Removing it afterwards leaves the new boss as current. With no old boss, removedBoss is
        // null and nothing is destroyed.
        BossScript removedBoss = currentBoss;
		BossScript newBoss = SpawnBoss(iBossID, iSpawnPos, true, oldHP);
        RemoveBoss(removedBoss);
        return newBoss;
	}
	
	public BossScript SpawnBoss(BossID iBossID, Vector3 iSpawnPos)
	{
		return SpawnBoss(iBossID, iSpawnPos, true, GetDefaultMaxHP());
	}
	
    public BossScript SpawnBoss(BossID iBossID, Vector3 iSpawnPos, bool iSetAsCurrentBoss, float iHP)
    {

	    print("@bossid:" + iBossID);

        BossScript resultBossScript;
        GameObject tempPrefab = GetBossPrefab(iBossID);
        
        // A missing prefab falls back to BossJoeTeacher at the origin with default HP, ignoring
        // iSpawnPos, iHP and iSetAsCurrentBoss.
        if (tempPrefab == null)
        {
            Debug.LogError("Cannot find boss prefab for Boss " + iBossID + ".\nSo we will spawn JOE Teacher as default!");
            resultBossScript = SpawnBoss(BossID.BossJoeTeacher, Vector3.zero);
        }
        else
        {
            // The z coordinate is fixed at -0.5, whatever iSpawnPos.z is.
            GameObject newBossGO = Instantiate(tempPrefab, new Vector3(iSpawnPos.x, iSpawnPos.y, -0.5f), Quaternion.identity) as GameObject;
            resultBossScript = newBossGO.GetComponent<BossScript>();
            
            if (resultBossScript == null)
            {
				print("resultBossScript = NULL");
            }
            resultBossScript.InitScriptWithHP(iHP);
			
			if (iSetAsCurrentBoss || currentBoss == null) 
			{
				currentBoss = resultBossScript;
			}
		
			
			AddBoss(resultBossScript);
		
			// The static delegate receives the current boss's ID, which is the spawned boss's only
			// when it was made current above. The delegate runs before the prefab fields below are
			// assigned.
			if (spawnBossDelegate != null)
			{
				spawnBossDelegate(GetCurrentBoss().bossID);
			}
			
			resultBossScript.bubblePrefab = talkBubblePrefab;
			resultBossScript.psDizzyPrefab = psDizzyPrefab;
			resultBossScript.psPukePrefab = psPukePrefab;
			resultBossScript.psSpawnPrefab = psSpawnPrefab;
            resultBossScript.psFatFoodExplodePrefab = psFatFoodExplodePrefab;
			resultBossScript.psExplodePrefab = psExplodePrefab;
			resultBossScript.bossGutsPrefab = bossGutsPrefab;
			resultBossScript.psTearsPrefab = psTearsPrefab;
			resultBossScript.bossZitPrefab = bossZitPrefab;
			resultBossScript.bossBulletHolePrefab = bossBulletHolePrefab;
			resultBossScript.bossElectrifiedHeadPrefab = bossElectrifiedHeadPrefab;
			resultBossScript.bossElectrifiedBodyPrefab = bossElectrifiedBodyPrefab;
			resultBossScript.bossElectrifiedRightHandPrefab = bossElectrifiedRightHandPrefab;
			resultBossScript.bossElectrifiedRightFootPrefab = bossElectrifiedRightFootPrefab;
			resultBossScript.limbSeveredPS = limbSeveredPS;
			resultBossScript.limbSeveredPSSmall = limbSeveredPSSmall;
			resultBossScript.limbSeveredPSLimb = limbSeveredPSLimb;
			resultBossScript.fruitNinjaExplosion = fruitNinjaExplosion;
			resultBossScript.iceBlockPrefab = iceBlockPrefab;
        }

        // Compares the prefab's own bossID with the requested one, so the fallback path logs this
        // for every requested ID other than BossJoeTeacher.
        if (resultBossScript.bossID != iBossID)
        {
            Debug.LogError("Boss ID is WRONG for:" + iBossID);
        }

        return resultBossScript;
    }
	
    /// <summary>
    /// A living boss is destroyed along with every other tracked boss. It is respawned at the
    /// stage's default spawn position with its own HP, or with the default max HP when iIsRecoverHP
    /// is true. A dead boss is kept and moved there instead.
    /// </summary>
    public void ResetBosses(bool iIsRecoverHP) //assuming stage is at default position
    {
        if (currentBoss != null)
        {
            //Can't simply destroy boss if body part is in another stage
            BossID tempCurrentBossID = currentBoss.bossID;
            print("tempCurrentBossID:" + tempCurrentBossID);
            float currentHP = currentBoss.currentHP;
            if (iIsRecoverHP)
            {
                currentHP = GetDefaultMaxHP();
            }
            print("Boss Current HP: " + currentHP);
            if (currentBoss.IsBossDead() == false)
            {
                RemoveAllBosses();
                StartCoroutine(SpawnNewBossInStage(tempCurrentBossID, currentHP));
            }
            else
            {
                StartCoroutine(MoveBossInStage());
            } 
        }
        else if (currentBoss == null)
        {
            // create new boss from last selected boss id
            RemoveAllBosses();
            StartCoroutine(SpawnNewBossInStage(GameModel.instance.playerInfo.lastSelectedBoss, GetDefaultMaxHP()));
        }
    }
    IEnumerator MoveBossInStage()   // move boss if dead
    {
		
        // Polls every 0.2 seconds, so the stage's default spawn position is read only after the
        // stage reports that loading has finished.
        while (PlayScene.instance.IsStageLoading())
        {
            yield return new WaitForSeconds(0.2f);
        }

        print("stage loaded ... moving boss");
        MoveBossTo(currentBoss, PlayScene.instance.GetCurrentStage().defaultSpawnPos);
        MakeBossNotKinematic();
    }
    IEnumerator SpawnNewBossInStage(BossID currentBossID, float currentHP)  // spawn boss if boss not dead
    {
        while (PlayScene.instance.IsStageLoading())
        {
            yield return new WaitForSeconds(0.2f);
        }
        print("stage loaded ... spawning boss");

        BossScript newBoss = SpawnBoss(currentBossID, PlayScene.instance.GetCurrentStage().defaultSpawnPos, true, currentHP);
        // this.currentHP is the field set by RememberBossHP, not the parameter; the parameter only
        // sets the spawned boss's HP.
        if (this.currentHP < 0)
        {
            newBoss.KillBoss();
        }  
        MakeBossNotKinematic();
    }
	
	public void MoveBossTo(BossScript iBossScript, Vector3 iPos)
	{
		iBossScript.head.transform.position = new Vector3(iPos.x, iPos.y, iBossScript.head.transform.position.z);
		iBossScript.body.transform.position = new Vector3(iPos.x, iPos.y, iBossScript.body.transform.position.z);

		iBossScript.leftFoot.transform.position = new Vector3(iPos.x, iPos.y, iBossScript.leftFoot.transform.position.z);
        iBossScript.leftHand.transform.position = new Vector3(iPos.x, iPos.y, iBossScript.leftHand.transform.position.z);
        iBossScript.rightFoot.transform.position = new Vector3(iPos.x, iPos.y, iBossScript.rightFoot.transform.position.z);
        iBossScript.rightHand.transform.position = new Vector3(iPos.x, iPos.y, iBossScript.rightHand.transform.position.z);
	}
	
	
    public delegate void SpawnBossDelegate(BossID iBossID);
    public static SpawnBossDelegate spawnBossDelegate;

    public void AddBoss(BossScript iBossScript)
    {
        allBosses.Add(iBossScript);
    }

    public void RemoveBoss(BossScript iBossScript)
    {
        RemoveBoss(iBossScript, true);
    }

    public void RemoveBoss(BossScript iBossScript, bool destroyBoss)
    {
        // List.Remove does nothing for an entry not in the list, so an untracked boss is still
        // destroyed when destroyBoss is true.
        allBosses.Remove(iBossScript);

        if (destroyBoss && iBossScript != null)
        {
            iBossScript.DestroyBoss();
        }
    }

    public void RemoveAllBosses()
    {
        // Iterates backwards because each RemoveBoss call shrinks allBosses; going forwards would
        // skip entries.
        for (int i = allBosses.Count-1; i >= 0; i--)
        {
            RemoveBoss(allBosses[i]);
        }
    }
}
