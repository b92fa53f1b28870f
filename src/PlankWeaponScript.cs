/*
 * Runs a plank whose spike, touching the boss head or body slowly, hinges to it with a breakable
 * joint and adds an explosion and sound. A 0.5 s coroutine clears attached so the plank can join
 * again. In rated-R mode, a head hit may sever the head, hold it on a strong joint for 3 s, then
 * let go and reattach the limbs.
 */
using UnityEngine;
using System.Collections;

public class PlankWeaponScript :  MeleeWeaponScript
{
	protected float breakForce = 50.0f;
	protected bool attached;
	public AudioClip hitSound;
	
	private BossScript BS;

	protected override void Start()
	{
		base.Start();
		
		BS = PlayScene.instance.GetBoss();
		
		// Random.Range(1,100) gives 1 to 99, and 50 of those are odd, so the plank is flipped
		// vertically about half the time.
		if(Random.Range(1,100)%2 == 1)
		{
			gameObject.transform.localScale = new Vector3(1,-1,1);
		}
		
		transform.position = new Vector3(transform.position.x, transform.position.y, -0.49f);
	}
	
	protected override void OnCollisionEnter(Collision iCollision)
	{
		base.OnCollisionEnter(iCollision);
		
		bool spikeCollided = false;
		foreach(ContactPoint point in iCollision.contacts)
		{
			if(point.thisCollider.name == "spike")
			{
				spikeCollided = true;
			}
		}
		float tempVelocity = rigidbody.velocity.sqrMagnitude;
		
		// Unlike a hit, sticking needs a squared speed below 8, which is about 2.83 units per
		// second.
		if(spikeCollided && !attached && iCollision.gameObject.tag == GHConst.TAG_BODY_PART && tempVelocity < 8)
		{
			BossScript currentBoss = PlayScene.instance.GetBoss();
		    if (currentBoss != null && (iCollision.gameObject == currentBoss.head.gameObject || iCollision.gameObject == currentBoss.body.gameObject))
		    {
		    	if( GetExplosionPrefabOnBoss() != null )
		        {
		            PlayScene.instance.InstantiateManagedGO( GetExplosionPrefabOnBoss(), transform.position, transform.rotation);
		        }
		        
		        if(hitSound != null)
				{
		            GHTool.PlaySound(hitSound, transform.position);
				}

				if(!attached)
				{
					HingeJoint hingeJoint = gameObject.AddComponent<HingeJoint>();
					hingeJoint.connectedBody = iCollision.gameObject.rigidbody;
					hingeJoint.breakForce = breakForce;
					attached = true;
					
					StartCoroutine(CanAttachAgainSoon());
					if(iCollision.gameObject.name == "head" && Random.value > 0.7f && GameModel.isRatedR)
					{
						BS.SeverBossLimb(BodyPartType.Head);
						StartCoroutine(DropHead(hingeJoint));
						hingeJoint.breakForce = 10000.0f;
					}
				}
		    }
		}
	}
	
	private IEnumerator DropHead(HingeJoint joint)
	{
		yield return new WaitForSeconds(3.0f);
		// A break force of zero lets the joint break under any force, which releases the severed
		// head.
		joint.breakForce = 0.0f;
		if(BS != null)
		{
			BS.AttachBossLimbs();
		}
	}
	
	private IEnumerator CanAttachAgainSoon()
	{
		yield return new WaitForSeconds( 0.5f );
		
		attached = false;
	}
}
