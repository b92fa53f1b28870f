/*
 * Drives a dragged pepper spray. The first slash presses the button and starts a spray cycle. Each
 * spray lasts timePerSpray for the weapon level, then a coroutine releases the button, pauses and
 * starts spraying again. Every frame the can turns toward a point just below the boss head and
 * mirrors itself when it crosses to the other side. While spraying, trigger contacts with body
 * parts damage the boss, throw it upward, tint it and may make it cry.
 */
using UnityEngine;
using System.Collections;

public class PepperSprayWeaponScript : SlashWeaponScript
{
	protected float sprayTimer;
    public float[] timePerSpray = new float[]{2.0f, 3.5f};
    protected bool isSpraying;
    public ParticleSystem sprayPS;
    public Color setBossToColour = Color.red;
    
    public GameObject button;
    public AudioClip spraySound;
    
    public float minDistanceAwayToRotate = 0.03f;
    public bool flipWeaponAction = true;
    
    protected bool onRight;
	protected float flipCoolDownTimer;
	public float flipCoolDownTime = 0.3f;
	
	public float[] chanceOfCry = new float[]{0.1f, 0.2f};
	
	private bool hasStarted = false;
    protected override void Update()
    {
    	base.Update();
    	
    	if(isSpraying)
    	{
			sprayTimer+= Time.deltaTime;
			
			// timePerSpray has one entry per level, so at level 1 a spray lasts 3.5 s. The
			// coroutine clears isSpraying before its first yield, so only one stop starts per
			// spray.
			if(sprayTimer >= timePerSpray[weaponLevelInInt])
			{
				StartCoroutine(stopAndStartSpraying());
			}
		}
		
		// Counts down every frame with no floor; any value at or below zero allows a flip.
		flipCoolDownTimer-= Time.deltaTime;
		
		GameObject head = PlayScene.instance.GetBoss().head.gameObject;
        // Aims 0.2 units below the centre of the head.
        Vector3 relativePos = (head.transform.position + Vector3.up*-0.2f ) - transform.position;
        
        // the second argument, upwards, defaults to Vector3.up
        Quaternion rotation = Quaternion.LookRotation(relativePos, new Vector3(0,0,-1));
        // Keeping only the z and w parts of the quaternion limits the turn to the screen plane.
        rotation.x = 0;
        rotation.y = 0;
        
        // The squared distance is compared directly, so 0.03 means about 0.17 units. Closer than
        // that, the can keeps its last rotation and does not flip.
        if(relativePos.sqrMagnitude > minDistanceAwayToRotate)
        {
            transform.rotation = rotation;
            
            if(flipWeaponAction)
		    {
		    	// The x of the scale and the x of dragOffset are mirrored together, so the grip
		    	// point follows the flipped sprite. The cooldown stops rapid back-and-forth flips
		    	// while the can hovers near the head's x.
		    	if(transform.position.x > head.transform.position.x) 
				{
					if(onRight && flipCoolDownTimer <= 0.0f)
					{
						onRight = false;
						
						Vector3 s = transform.localScale;
						s.x *= -1;
						
						dragOffset.x *= -1;
						
						transform.localScale = s;
						flipCoolDownTimer = flipCoolDownTime;
					}
				}
				else 
				{
					if(!onRight && flipCoolDownTimer <= 0.0f)
					{
						onRight = true;
						
						Vector3 s = transform.localScale;
						s.x *= -1;
						
						dragOffset.x *= -1;
						
						transform.localScale = s;
						flipCoolDownTimer = flipCoolDownTime;
					}
				}
			}
        }
    }

    public override void DoSlash(GameObject iTouchedGO, Vector3 iBeganPos, Vector3 iEndedPos)
    {
		Vector3 tempPosition = iEndedPos;
		tempPosition.z = -0.54f; //pull closer to the camera
		
		// dragOffset is rotated with the can, so the touch point keeps its place on the sprite.
		tempPosition += transform.rotation*(Vector3)dragOffset;
		
		// Moving half the remaining distance on each call smooths the drag.
		gameObject.transform.position = Vector3.Lerp(gameObject.transform.position, tempPosition, 0.5f);
		
		// hasStarted is never cleared, so only the first slash starts the cycle;
		// stopAndStartSpraying keeps it running after that.
		if(!isSpraying && !hasStarted)
		{
			hasStarted = true;
			StartCoroutine( startSpraying() );
		}
    }

    protected IEnumerator startSpraying()
    {
    	float duration = 0.2f;
    	// Nudges the button 0.03 units toward its local left over 0.2 s before emitting;
    	// stopAndStartSpraying moves it back right by the same amount.
    	GHTool.MoveBy(button, 0.03f*(button.transform.localRotation*Vector3.left), duration);
    	yield return new WaitForSeconds(duration);
    	
    	sprayPS.enableEmission = true; //Start up the spray
		sprayPS.Play();
    	
		sprayTimer = 0.0f;
		isSpraying = true;
		
		if(spraySound != null)
		{
			GHTool.PlaySound(spraySound, transform.position);
		}
    }
    
    protected IEnumerator stopAndStartSpraying()
    {
    	isSpraying = false;
    	
    	sprayPS.enableEmission = false;
    	
    	float duration = 0.2f;
    	GHTool.MoveBy(button, 0.03f*(button.transform.localRotation*Vector3.right), duration);
    	yield return new WaitForSeconds(duration);
    	
    	// The full pause between sprays is 0.2 + 0.4 = 0.6 s.
    	yield return new WaitForSeconds(duration*2);
    	
    	StartCoroutine( startSpraying() );
    }

    /// <summary>
    /// Acts only while spraying. explosionCoolDownTimer limits hits to one per explosionCoolDown,
    /// and the cooldown is spent even on contacts that are not body parts.
    /// </summary>
    protected override void OnTriggerEnter( Collider icollider )
    {
    	if(isSpraying)
    	{
			if(isSlashing && explosionCoolDownTimer <= 0.0f)
			{
				GameObject go = icollider.gameObject;
				explosionCoolDownTimer = explosionCoolDown;
				
				if(go.tag == GHConst.TAG_BODY_PART || !canOnlySlashBoss)
				{
					Vector3 velocity = icollider.rigidbody.velocity;
					
					// Raises the upward speed to at least explosionForce. With force 5, a part
					// falling at -3 gets 5, and a part rising at 6 gets 11.
					if(velocity.y <= explosionForce)
					{
						velocity.y = explosionForce;
					}
					else
					{
						velocity.y += explosionForce;
					}
					
					if(!go.rigidbody.isKinematic)
					{ 
						go.rigidbody.velocity = velocity;
					}
								
					if(explosionPSOnBossPrefab[weaponLevelInInt] != null)
					{
						DoExplosion(explosionPSOnBossPrefab[weaponLevelInInt],
									explosionForce,
									explosionTorque,
									explosionRadius,
									explosionUpwardMult,
									icollider.transform.position);
					}
					
					if(go.tag == GHConst.TAG_BODY_PART)
					{
						GHTool.PlaySound(collideBossSounds, transform.position);
						SendBossDamage(go.GetComponent<BodyPart>());
						
						//Tell the main body where the collision was, so it can be used to explode the ghost in multiple ways
						if(go.name == "body")
						{
							// The main body gets twice the new velocity. When another part is hit,
							// the main body gets that part's new velocity instead.
							if(!go.rigidbody.isKinematic)
							{
								go.rigidbody.velocity  = velocity*2;
							}
						}
						else
						{
							GameObject mainBody = (PlayScene.instance.GetBoss().body).gameObject;
							if(!mainBody.rigidbody.isKinematic)
							{
								mainBody.rigidbody.velocity  = velocity;
							}
						}
						
						PlayScene.instance.GetBoss().changeBossColourTowards(setBossToColour, 0.03f);
						// chanceOfCry is per level; 0.1 gives a cry on about one hit in ten.
						if(Random.value < chanceOfCry[ weaponLevelInInt ])
						{
							PlayScene.instance.GetBoss().PlayBossCryAction();
						}
					}
				}
			}
			
			icollider.enabled = false;
			icollider.enabled = true;
		}
    }
    
    /// <summary>
    /// Stay events run the same handler, so a can held in contact keeps hitting at the cooldown
    /// rate while it sprays.
    /// </summary>
    protected void OnTriggerStay(Collider iCollider)
    {
    	OnTriggerEnter(iCollider);
    }
    
}
