/*
 * Manages one limb of a boss figure. It records the limb's starting pose and polls five times a
 * second so that a body part straying beyond ±10 units makes PlayScene reset the boss. It passes
 * drag-state changes and landings to the owning BossScript, and hard table impacts become punch
 * sounds plus an attack on the boss. It also keeps at most one wound object per WoundID as a
 * child, upgrading its level, replacing it or refreshing its timer. It swaps the limb sprite to a
 * wound-sequence frame, falling back to lower numbered frames.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BodyPart : MonoBehaviour 
{
	private const float SLOW_UPDATE_FREQUENCY = 5;
	private float SLOW_DELTA;

    public string bodyPartWoundImagePrefix;

	public Vector3 originalPosition;
	public Quaternion originalRotation;
	
	public BodyPartType bodyPartType = BodyPartType.None;

    protected bool isBeingDragged;
	
	public bool isDoingSpecialOffScreenEffect;
	private bool isOutSide;
	
	public BossScript bossScript;
	private Transform theTransform;

    public tk2dSprite bodyPartSprite;
	private GameObject[] currentWounds;
	
    /// <summary>
    /// Initialize runs first so the wound array exists before any ApplyWound call. The object must
    /// carry a DraggableObject, because its delegate is subscribed without a null check.
    /// </summary>
    void Start() {
        Initialize();
		
		StartCoroutine(SlowUpdate(SLOW_UPDATE_FREQUENCY));
		
		DraggableObject draggableObject = gameObject.GetComponent<DraggableObject>();
		draggableObject.draggingObjectDelegate += BeingDraggedHandler;
		
		// Set after the coroutine starts, which is in time because SlowUpdate waits 0.2 seconds
		// before it first reads theTransform.
		theTransform = transform;
    }
	
	private IEnumerator SlowUpdate(float frequency) 
	{
		float timeToWait = 1/frequency;
		// Infinite loop
		while(gameObject.active) 
		{
			yield return new WaitForSeconds(timeToWait);
			// Skipped when there is no owning boss or while the boss runs a drastic effect, so
			// parts may leave the box during those effects.
			if(bossScript != null && !bossScript.isBossDrasticEffect) 
			{
				float maxDistance = 10;
				if (theTransform.position.x > maxDistance ||
					theTransform.position.x < -1*maxDistance ||
					theTransform.position.y > maxDistance ||
					theTransform.position.y < -1*maxDistance) {
					// Only the main body or an untyped part triggers the reset, so a limb flung
					// off alone does not.
					if((bodyPartType == BodyPartType.None || bodyPartType == BodyPartType.Body))
					{
						PlayScene.instance.ResetBossFromBeingTooFar();
					}
				}
			}
		}
	}
	
	void Update() {
		
	}
	
	protected virtual void OnTriggerExit(Collider iCollider) {
        if (iCollider.name.Equals("BoxSize")) {
			// Each exit from the BoxSize trigger restarts ResetBoss, so its 3-second wait counts
			// from the latest exit.
			if(isDoingSpecialOffScreenEffect == false)
			{
        		isOutSide = true;
				StopCoroutine("ResetBoss");
				StartCoroutine("ResetBoss");
			}
        }
    }
	
	protected virtual void OnCollisionEnter(Collision iCollision)
	{
		if(bossScript != null)
		{
			if(bossScript.isHopping == true && iCollision.gameObject.name == "BottomWall")
			{
				bossScript.HoppingLanded(this);
			}
		}

		if(bodyPartType == BodyPartType.Body || bodyPartType == BodyPartType.None)
		{
			//hard impact on table push
			if(iCollision.gameObject.layer == 12) 
			{
				// Squared relative speed: the threshold of 70 corresponds to an impact speed of
				// about 8.4.
				float velocity = iCollision.relativeVelocity.sqrMagnitude;
				if(velocity > 70f)
				{
					float soundVolume = 0.2f;
					// Picks either punch sound with equal odds, at a fixed volume of 0.2.
					if(Random.value < 0.5f) {
						GHTool.PlaySound(Sound.soundPunch1, transform.position, soundVolume);
					}else{
						GHTool.PlaySound(Sound.soundPunch2, transform.position, soundVolume);
					}

					if(bossScript != null)
					{
						bossScript.AttackBoss(1f, 0.1f, WoundID.NoWound, WeaponID.None, this);
					}
				}
			}
		}
    }

	private IEnumerator ResetBoss()
	{
		yield return new WaitForSeconds(3f);
	}
	
    private void Initialize() {
        // One slot per WoundID, indexed by the enum's integer value, so each wound type has at
        // most one live object.
        currentWounds = new GameObject[GHConst.WOUND_ID_COUNT];
		SLOW_DELTA = 1 / SLOW_UPDATE_FREQUENCY;
		originalPosition = transform.position;
		originalRotation = transform.rotation;
	}
	
	public tk2dSprite GetBodyPartSprite()
	{
        tk2dSprite sprite = this.bodyPartSprite;
        if (sprite == null) {
            sprite = gameObject.GetComponent<tk2dSprite>();
        }
		return sprite;
	}

    private bool isDisablingColliderShortly = false;
    /// <summary>
    /// The flag keeps overlapping calls from starting a second coroutine that could read the
    /// already disabled collider and leave it off.
    /// </summary>
    public void DisableColliderShortly()
    {
        if (isDisablingColliderShortly)
            return;

        isDisablingColliderShortly = true;
        StartCoroutine(DisableColliderShortlyEnum());
    }

    private IEnumerator DisableColliderShortlyEnum() 
    {
        // The collider is switched back on after 0.1 seconds only if it was enabled when the call
        // began.
        bool currentColliderEnabled = collider.enabled;
        if (currentColliderEnabled)
            collider.enabled = false;

        yield return new WaitForSeconds(0.1f);

        if (currentColliderEnabled)
            collider.enabled = true;

        isDisablingColliderShortly = false;
    }

    virtual public void SetWoundSequence(int iSequence)
    {
        tk2dSprite sprite = GetBodyPartSprite();


        // Sprite names are the part type plus the sequence, for example Arm3. A returned ID of 0
        // is treated as not found, and the loop then tries Arm2, Arm1 and Arm0, keeping the
        // current sprite if none exist.
        int spriteID = sprite.GetSpriteIdByName(bodyPartType.ToString() + iSequence);
        if (spriteID != 0)
        {
            sprite.spriteId = spriteID;
        }
        else
        {
            for (int i = iSequence - 1; i >= 0; i--)
            {
                spriteID = sprite.GetSpriteIdByName(bodyPartType.ToString() + i);
                if (spriteID != 0)
                {
                    sprite.spriteId = spriteID;
                    break;
                }
            }
        }
	}
    #region Bandages

    public void RemoveAllWounds()
    {
		// Slots are not cleared; the checks elsewhere treat them as empty once Unity has destroyed
		// the objects, because a destroyed UnityEngine.Object converts to false.
		for(int i = 0; i < GHConst.WOUND_ID_COUNT; i++)
		{
			if(currentWounds[i] != null) 
			{
				Destroy(currentWounds[i]);	
			}
		}
    }

    public void ApplyWound(GameObject iWoundPrefab, WoundID iWoundID, float iDur)
    {
		// GetWoundLevelByType returns -1 for an empty slot, so a new wound gets level 0. An
		// existing level-2 wound yields 3, which is created only if that wound reports a further
		// level; otherwise only its destroy timer restarts.
		int foundWoundLevel = GetWoundLevelByType(iWoundID) + 1;
		if(foundWoundLevel == 0 || CheckIfWoundHasMoreLevel(iWoundID) == true)
		{
	        GameObject tmpWoundGO = Instantiate(iWoundPrefab, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
	        if (tmpWoundGO != null)
	        {
	            WoundScript woundScript = tmpWoundGO.GetComponent<WoundScript>();
				woundScript.SetWoundImage(iWoundID, foundWoundLevel);

	            tmpWoundGO.transform.parent = transform;
	            tmpWoundGO.transform.localScale = new Vector3(1, 1, 1);
	            tmpWoundGO.transform.rotation = transform.rotation;
	            // Parented with unit scale and the part's rotation, then offset slightly along
	            // negative local z from the part.
	            tmpWoundGO.transform.localPosition = new Vector3(0, 0, -0.006f);
				
	            // A duration of zero or less leaves the wound's destroy time as WoundScript sets
	            // it.
	            if (iDur > 0)
	                woundScript.SetWoundDestroyTime(iDur);
				
				// The previous wound of the same type is destroyed, so the new level replaces it
				// rather than stacking.
				if(currentWounds[(int)iWoundID] != null)
				{
					Destroy(currentWounds[(int)iWoundID]);
				}
				currentWounds[(int)iWoundID] = tmpWoundGO;
	        }
		}
		else
		{
			ResetWoundDestroyTimer(iWoundID);
		}
    }

    public void ApplyWound(WoundID iWoundID, float iDur)
    {
		// Loads a prefab named after the part type, for example Wounds/Wound_Head; if no such
		// resource loads, no wound is applied.
		string woundStr = "Wounds/Wound_" + bodyPartType.ToString();
        GameObject woundPrefab = Resources.Load(woundStr) as GameObject;
        if (woundPrefab != null)
            ApplyWound(woundPrefab, iWoundID, iDur);
    }

    public void ApplyWound(WoundID iWoundID)
    {
		string woundStr = "Wounds/Wound_" + bodyPartType.ToString();
        GameObject woundPrefab = Resources.Load(woundStr) as GameObject;
        // Passes -1 so that no destroy time is set on the wound.
        if (woundPrefab != null)
            ApplyWound(woundPrefab, iWoundID, -1);
    }

    #endregion


    protected void BeingDraggedHandler(bool iIsBeingDragged) 
    {	
        // Only changes are forwarded. Without a bossScript, isBeingDragged is not updated either,
        // so later events are still compared against the old value.
        if(iIsBeingDragged != isBeingDragged && bossScript != null) 
		{		
	        bossScript.SetBeingDragged(iIsBeingDragged);
            isBeingDragged = iIsBeingDragged;
        }
    }	
	
	public WoundScript GetWoundScriptByType(WoundID iWoundID)
	{
		WoundScript currentScript = null;
		// The implicit UnityEngine.Object bool check is false for both null and destroyed slots,
		// so the lookups below return null, -1, false or nothing for those.
		if(currentWounds[(int)iWoundID]) 
		{
			currentScript = currentWounds[(int)iWoundID].GetComponent<WoundScript>();
		}
		return currentScript;
	}
	public int GetWoundLevelByType(WoundID iWoundID)
	{
		int foundWoundLevel = -1;
		if(currentWounds[(int)iWoundID]) 
		{
			WoundScript currentScript = currentWounds[(int)iWoundID].GetComponent<WoundScript>();
			foundWoundLevel = currentScript.woundLevel;
		}
		return foundWoundLevel;
	}
	private bool CheckIfWoundHasMoreLevel(WoundID iWoundID)
	{
		bool foundBool = false;
		if(currentWounds[(int)iWoundID]) 
		{
			WoundScript currentScript = currentWounds[(int)iWoundID].GetComponent<WoundScript>();
			foundBool = currentScript.CheckIfWoundHasMoreLevel();
		}
		return foundBool;
	}
	private void ResetWoundDestroyTimer(WoundID iWoundID) {
		if(currentWounds[(int)iWoundID]) 
		{
			WoundScript currentScript = currentWounds[(int)iWoundID].GetComponent<WoundScript>();
			currentScript.ResetWoundDestroyTimer();
		}
	}
}
