/*
 * Runs a weapon that passes through the boss as a trigger. A body-part contact deals damage,
 * spawns an explosion and plays a sound. It then sets hasCollidedBoss, which blocks further hits
 * until the cooldown coroutine clears it. Enter events always count. Stay events count only when
 * activateTriggerStay is set, so a weapon held inside the boss hits again after each cooldown.
 */
using UnityEngine;
using System.Collections;

public class PassThroughWeaponScript : WeaponScript
{
	protected bool hasCollidedBoss;
	public float hitCoolDownTime = 0.5f;
	public bool activateTriggerStay;
	
    public virtual void OnTriggerEnter( Collider iCollider )
    {
		if (iCollider.gameObject.tag == GHConst.TAG_BODY_PART && !hasCollidedBoss)
		{
			hasCollidedBoss = true;
			SendBossDamage(iCollider);
			
			// Started by name, so that stopping it by name halts an earlier timer.
			StopCoroutine("RunHitCoolDownTimer");
			StartCoroutine("RunHitCoolDownTimer");
			
            // explosionPSOnBossPrefab is indexed by weaponLevelInInt, so it needs one entry per
            // weapon level.
            DoExplosion( explosionPSOnBossPrefab[ weaponLevelInInt ],
                         explosionForce,
                         explosionTorque,
                         explosionRadius,
                         explosionUpwardMult,
                         iCollider.gameObject.transform.position );
            
            GHTool.PlaySound(collideBossSounds, transform.position);
		}
    }
    
    public virtual void OnTriggerStay(Collider iCollider)
    {
    	if(activateTriggerStay)
    	{
    		if (iCollider.gameObject.tag == GHConst.TAG_BODY_PART && !hasCollidedBoss)
			{
				// Repeated stay events are blocked until the timer clears the flag.
				hasCollidedBoss = true;
				SendBossDamage(iCollider);
				
				StopCoroutine("RunHitCoolDownTimer");
				StartCoroutine("RunHitCoolDownTimer");
				
	            DoExplosion( explosionPSOnBossPrefab[ weaponLevelInInt ],
	                         explosionForce,
	                         explosionTorque,
	                         explosionRadius,
	                         explosionUpwardMult,
	                         iCollider.gameObject.transform.position );
	            
	            GHTool.PlaySound(collideBossSounds, transform.position);
			}
    	}
    }
    
    /// <summary>
    /// Clears the hit lock after hitCoolDownTime seconds. Because each hit restarts this wait, hits
    /// land at least 0.5 s apart with the default.
    /// </summary>
    protected IEnumerator RunHitCoolDownTimer()
    {
    	yield return new WaitForSeconds(hitCoolDownTime);
    	hasCollidedBoss = false;
    }
}
