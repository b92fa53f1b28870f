/*
 * Runs a dragged pitchfork that sticks into the boss head or body after enough fast hits, using
 * two hinge joints on its tip. While stuck and not dragged, a fake pitchfork is parented to the
 * hit part. The real one moves off screen with its joints detached, and dragging the fake hands
 * control back to it. The stab ends when stabTime passes or when the tip drifts from the part, and
 * the joints are then destroyed. Early hits also add blood whose sprite darkens with each
 * addition.
 */
using UnityEngine;
using System.Collections;

public class PitchforkWeaponScript : PointTowardsBossActionMeleeWeapon
{
    private int numberOfHits = 0;
    private bool canStab = true;
    private bool isStabbed = false;
    public int hitsToStab = 5;
    public float stabTime = 5.0f;
    public GameObject tip;
    
    public GameObject bloodPrefab;
	public string bloodStringName;
	private int bloodLevel = 0;
	public int numberOfBloodLevels = 3;
  
  	public GameObject fakePitchforkPrefab;
  	protected GameObject theFakePitchfork;
  
  	protected Rigidbody oldAttached;
  	protected bool fakePitchforkStabbed;
  
  	public static int stuckCount = 0;

	// Use this for initialization
	protected override void Start () 
	{
		base.Start();
		
		if(GameModel.isTestMode)
		{
		}
	}
	
	// Update is called once per frame
	protected override void Update () 
	{
		base.Update();
        
        if(isStabbed)
		{
			if(!dragScript.isBeingDragged)
			{
				// The fake is made once per stab. The joints lose their body but are kept, and
				// oldAttached stores that body so they can be reconnected.
				if(theFakePitchfork == null)
				{
					theFakePitchfork = Instantiate(fakePitchforkPrefab, transform.position, transform.rotation) as GameObject;
					
					theFakePitchfork.transform.parent =  tip.GetComponent<HingeJoint>().connectedBody.gameObject.transform;
					
					theFakePitchfork.GetComponent<tk2dSprite>().spriteId = gameObject.GetComponent<tk2dSprite>().spriteId;
					StopCoroutine("RemoveJointsSoon");
					
					HingeJoint[] destroyJoints = GetComponentsInChildren<HingeJoint>();
			        foreach(HingeJoint joint in destroyJoints)
			        {
			        	oldAttached = joint.connectedBody;
			        	
			        	print("olattached:"+oldAttached.gameObject.name);
			        	
			        	joint.connectedBody = null;
			        }
			        
			        // Off screen, the real pitchfork is hidden while the fake stands in for it.
			        transform.position = GHConst.POS_OFF_SCREEN;
			        
			        fakePitchforkStabbed = true;
				}
				else if(theFakePitchfork.GetComponent<DraggableObject>().isBeingDragged)
			    {
			    	print("hey!!");
			    	// Picking up the fake puts the real pitchfork in its pose, reconnects the
			    	// joints, hands the drag to the real DraggableObject and removes the fake.
			    	transform.position = theFakePitchfork.transform.position;
					transform.rotation = theFakePitchfork.transform.rotation;
					   
					HingeJoint[] destroyJoints = GetComponentsInChildren<HingeJoint>();
			        foreach(HingeJoint joint in destroyJoints)
			        {
			        	joint.connectedBody = oldAttached;
			        }
			        
			    	PlayScene.instance.swapDraggableObject(theFakePitchfork.GetComponent<DraggableObject>(),dragScript);
		            dragScript.touchBegan(transform.position);
		            
		            Destroy(theFakePitchfork);
		            fakePitchforkStabbed = false;
			    }
			}
			
			if(!fakePitchforkStabbed)
			{
				//detect if the point and the body are far
				if((tip.transform.position - tip.GetComponent<HingeJoint>().connectedBody.gameObject.transform.position).sqrMagnitude > 0.15f)
				{
					GameObject explosionPS = explosionPSOnBossPrefab[weaponLevelInInt];
		            
		            DoExplosion( explosionPS,
		                         explosionForce,
		                         explosionTorque,
		                         explosionRadius,
		                         explosionUpwardMult,
		                         tip.GetComponent<HingeJoint>().connectedBody.gameObject.transform.position );
		            
		            GHTool.PlaySound(collideBossSounds, tip.GetComponent<HingeJoint>().connectedBody.gameObject.transform.position);
					// Stopping every coroutine cancels any pending RemoveJointsSoon and
					// CanStabAgainSoon. The hit cooldown is then restarted, and performUnstab
					// restores canStab.
					StopAllCoroutines();
					StartCoroutine( RunHitCoolDownTimer() );
					performUnstab();
				}
			}
		}
	}

	protected override void OnCollisionEnter(Collision iCollision)
	{
		float tempVelocity = gameObject.rigidbody.velocity.sqrMagnitude;
		GameObject explosionPS= null;
		
		// A boss hit needs the squared speed to reach hitBossVelocitySquare and the previous hit's
		// cooldown to have ended.
		if(!hasCollidedBoss && iCollision.gameObject.tag == GHConst.TAG_BODY_PART && tempVelocity >= hitBossVelocitySquare)
		{
			explosionPS = explosionPSOnBossPrefab[weaponLevelInInt];

			SendBossMeleeDamage(iCollision, dragScript.isBeingDragged);
			
			hasCollidedBoss = true;
			StartCoroutine( RunHitCoolDownTimer() );
			
            DoExplosion( explosionPS,
                         explosionForce,
                         explosionTorque,
                         explosionRadius,
                         explosionUpwardMult,
                         iCollision.transform.position );
            
            GHTool.PlaySound(collideBossSounds, transform.position);
            
            numberOfHits++;
            
            // The test is strictly greater, so with hitsToStab 5 the sixth counted hit can stab.
            // It only does so while dragged and into parts named head or body.
            if(numberOfHits > hitsToStab && canStab && dragScript.isBeingDragged	)
			{
				if(iCollision.gameObject.name == "head" || iCollision.gameObject.name == "body")
				{
					performStab(iCollision);
				}
			}
			
			// Blood is always added on the first hit, with a 50% chance up to the third and 10% up
			// to the fifth, and never after that until a stab resets the count.
			int bloodChance = (int)(Random.value*100);
			
			if(numberOfHits <= 1)
			{
				AddBlood();
			}
			else if(numberOfHits <= 3 && bloodChance < 50)
			{
				AddBlood();
			}
			else if(numberOfHits <= 5 && bloodChance < 10)
			{
				AddBlood();
			}
		}
		else if(tempVelocity >= hitWallVelocitySquare && iCollision.gameObject.tag == GHConst.TAG_WALL)
		{
			explosionPS = explosionPSOnWallPrefab[weaponLevelInInt];
			
            DoExplosion( explosionPS,
                         explosionForce,
                         explosionTorque,
                         explosionRadius,
                         explosionUpwardMult,
                         theTransform.position );
		}
		
		// The wall sound plays on any wall contact, even below the explosion speed.
		if(iCollision.gameObject.tag == GHConst.TAG_WALL)
		{
	        GHTool.PlaySound(collideWallSounds, transform.position);
	    }
	}
	
	private void performStab(Collision iCollision)
	{
		// stuckCount is static, so it is shared by every pitchfork; performUnstab lowers it.
		stuckCount++;
		
		isStabbed = true;
		
		// Places the pitchfork 1.4 times its pivot-to-centre offset away from the centre of the
		// hit part.
		Vector3 newWeapPos = iCollision.gameObject.transform.position + (transform.position - collider.bounds.center)*1.4f;
		transform.position = newWeapPos;
	
		// As a trigger, the pitchfork no longer pushes physically against the part it is joined
		// to.
		collider.isTrigger = true;
		
		numberOfHits = 0;
		

		if(tip != null)
		{

			// Two hinges on perpendicular axes join the tip to the hit rigidbody, and both get a 0
			// to 0.001 limit.
			HingeJoint hingeJoint = tip.AddComponent<HingeJoint>();

			HingeJoint hingeJoint2 = tip.AddComponent<HingeJoint>();
			
			hingeJoint.axis = Vector3.up;
			hingeJoint2.axis = Vector3.left;
			
			JointLimits lj = new JointLimits();
			lj.max = 0.001f;
			lj.min = 0;
			
			hingeJoint.limits = lj;
			hingeJoint2.limits = lj;
			
			hingeJoint.connectedBody = iCollision.rigidbody;
			hingeJoint2.connectedBody = iCollision.rigidbody;
			// In rated-R mode, a stab has a 30% chance to sever the head; performUnstab reattaches
			// the limbs.
			if(Random.value > 0.7f && GameModel.isRatedR)
			{
				BossScript currentBoss = PlayScene.instance.GetCurrentBoss();
			    if(currentBoss != null)
			    {
			        // Remove the head
			        currentBoss.SeverBossLimb(BodyPartType.Head);
			    }
			}
		}
		
		// The stab ends after stabTime, and canStab returns after 1 s; numberOfHits was reset
		// above.
		StartCoroutine(RemoveJointsSoon());
		
		canStab = false;

		StartCoroutine(CanStabAgainSoon());
		
		// Turning useRotationAction off stops OnDragMoved from turning the pitchfork while it is
		// stuck.
		useRotationAction = false;
	}
	
	protected virtual void AddBlood()
	{
		// The blood child is found by the name set below. A new one starts at level 0, and each
		// later call raises the level.
		Transform bloodFound = gameObject.transform.FindChild("Blood");
		GameObject blood;
		if(bloodFound == null)
		{
			blood = Instantiate( bloodPrefab ) as GameObject;
			blood.name = "Blood";
			blood.transform.parent = gameObject.transform;
			blood.transform.localPosition = Vector3.zero;
			blood.transform.localRotation = Quaternion.identity;
			blood.transform.localScale = Vector3.one;
			bloodLevel = 0;
		}
		else
		{
			blood = bloodFound.gameObject;
			bloodLevel++;
		}
		tk2dSprite bloodSprite = blood.GetComponent<tk2dSprite>();
		int spriteIndex = 0;
		// Level 0 or 1 uses sprite 1, level 2 uses sprite 2, and level 3 or more uses sprite 3,
		// each only if numberOfBloodLevels reaches it. A lookup id of 0 leaves the sprite
		// unchanged.
		if(bloodLevel >= 3 && numberOfBloodLevels >= 3)
		{
			spriteIndex = bloodSprite.GetSpriteIdByName(bloodStringName+"3");
		}
		else if(bloodLevel == 2 && numberOfBloodLevels >= 2)
		{
			spriteIndex = bloodSprite.GetSpriteIdByName(bloodStringName+"2");
		}
		else if(bloodLevel <= 1 && numberOfBloodLevels >= 1)
		{
			spriteIndex = bloodSprite.GetSpriteIdByName(bloodStringName+"1");
		}
		if(spriteIndex != 0)
		{
			bloodSprite.spriteId = spriteIndex;
		}
		
		// Each addition restarts the blood's destroy timer, so it lasts while hits keep coming.
		AutoDestroyObject ado = blood.GetComponent<AutoDestroyObject>();
		ado.ResetDestroyTimer();
	}
	
	private IEnumerator RemoveJointsSoon()
	{
		yield return new WaitForSeconds( stabTime );
		
		// If the fake is still in place, the real pitchfork first takes back its pose and joints,
		// so performUnstab can run.
		if(fakePitchforkStabbed)
		{
			transform.position = theFakePitchfork.transform.position;
			transform.rotation = theFakePitchfork.transform.rotation;
			   
			HingeJoint[] destroyJoints = GetComponentsInChildren<HingeJoint>();
	        foreach(HingeJoint joint in destroyJoints)
	        {
	        	joint.connectedBody = oldAttached;
	        }
			
			Destroy(theFakePitchfork);
			fakePitchforkStabbed = false;
		}
		
		performUnstab();
	}
	
	private void performUnstab()
	{
		// Does nothing while the fake stands in, so the stab stays until the fake is removed.
		if(!fakePitchforkStabbed)
		{
			Debug.Log("Pitchfork Unstab");
			
			HingeJoint[] destroyJoints = GetComponentsInChildren<HingeJoint>();
	        foreach(HingeJoint joint in destroyJoints)
	        {
	        	Destroy(joint);
	        }
	        
			useRotationAction = true;
			isStabbed = false;
			
			canStab = true;
			
			stuckCount--;
			
			if(GameModel.isRatedR)
		    {
				BossScript currentBoss = PlayScene.instance.GetCurrentBoss();
			    if(currentBoss != null)
			    {
			        // Reattach the head
			        currentBoss.AttachBossLimbs();
			    }
		    }
			collider.isTrigger = false;
		}
	}
	
	private IEnumerator CanStabAgainSoon()
	{
		yield return new WaitForSeconds( 1.0f );
		
		canStab = true;
	}
}
