/*
 * Base for melee weapons that turn to face the boss head while dragged, or a point 0.4 below it
 * when aimForBody is set. They mirror horizontally when crossing the head's x. Flips are rate
 * limited by a cooldown that a coroutine lowers in fixed steps rather than every frame.
 */
using UnityEngine;
using System.Collections;

public class PointTowardsBossActionMeleeWeapon : SwordActionMeleeWeaponScript
{
	protected bool onRight;
	protected float flipCoolDownTimer;
	
	public float minDistanceAwayToRotate = 0.3f;
	public bool flipWeaponAction = true;
	public float flipCoolDownTime = 0.3f;
	public bool aimForBody = true;
	
	protected override void Start()
	{
		base.Start();
		
		StartCoroutine(flipCoolDownTimerEnum(flipCoolDownTime));
	}
	
	protected IEnumerator flipCoolDownTimerEnum(float delay)
	{
		// Lowers the timer by delay every delay seconds. With 0.3, the next flip waits between 0.3
		// and 0.6 s, depending on when the last flip landed between ticks.
		while(true)
		{
			yield return new WaitForSeconds(delay);
			flipCoolDownTimer -= delay;
		}
	}
	
	protected override void OnDragBegin()
	{
		IsBeingDragged = true;
		// Frozen rotation keeps physics from turning the weapon while it is dragged; OnDragMoved
		// sets the rotation directly.
		rigidbody.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
	}
	
	protected override void OnDragMoved()
	{
		GameObject head = PlayScene.instance.GetBoss().head.gameObject;
		Vector3 relativePos = new Vector3();
        if(aimForBody)
        {
        	relativePos = (head.transform.position - new Vector3(0,0.4f,0) ) - transform.position;
        }
        else
        {
        	relativePos = head.transform.position  - transform.position;
        }
        
        // the second argument, upwards, defaults to Vector3.up
        Quaternion rotation = Quaternion.LookRotation(relativePos, new Vector3(0,0,-1));
        rotation.x = 0;
        rotation.y = 0;
        
        // A squared distance of 0.3 is about 0.55 units. useRotationAction lets subclasses such as
        // the pitchfork stop the turning while stuck.
        if(relativePos.sqrMagnitude > minDistanceAwayToRotate && useRotationAction)
        {
            transform.rotation = rotation;
            
            if(flipWeaponAction)
		    {
		    	if(transform.position.x > head.transform.position.x) 
				{
					if(onRight && flipCoolDownTimer <= 0.0f)
					{
						onRight = false;

						Vector3 s = transform.localScale;
						s.x *= -1;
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
						transform.localScale = s;
						flipCoolDownTimer = flipCoolDownTime;
					}
				}
			}
        }
	}
}
