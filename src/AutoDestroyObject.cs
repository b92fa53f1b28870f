using UnityEngine;
using System.Collections;

/// <summary>
/// This script allows you to self destroy the object after a certain time
/// 
/// Give the timer a value, and the script will self destroy after the set amount of time
/// </summary>
public class AutoDestroyObject : MonoBehaviour 
{
	//destroy object after this time
	public float destroyTime; 

	//fade out object before destroying
	public bool fadeOut;
	public float fadeOutTime;
	public bool fadeOutOnly = true; // don't do anything but fade the object, just destroy before particle effects end
	
	//fall off screen from around destroy timer
	public bool jumpOffScreen;
	public float jumpDirectionForce;
	public float jumpUpwardForce;
	public bool jumpDirectionRight;
	public bool jumpDirectionLeft;

	public float effectsTime = 1.0f;
	
	//will destroy particle effect children and stuff
	public bool useParticleSystem;
	public GameObject autoDestroyPS;
	
	public delegate void DestroyObjectCall();
	public DestroyObjectCall destroyObjectCall;

	void Start () 
	{
		// Started by name so ResetDestroyTimer can stop it with StopCoroutine.
		StartCoroutine("destoryObject");
	}

	IEnumerator destoryObject()
	{
		yield return new WaitForSeconds(destroyTime);
		StartCoroutine(doDestroyObject());
	}

	public IEnumerator doDestroyObject() 
	{
		if(useParticleSystem == true){
			GameObject destroyPS = Instantiate(autoDestroyPS) as GameObject;
			destroyPS.gameObject.transform.position = gameObject.transform.position;
		}
		
		if(fadeOut == true){
			GHTool.FadeTo(gameObject, 0, fadeOutTime);
			if(fadeOutOnly == true) { //different approaches to the style
				// The small extra wait makes sure the fade has finished before the object is
				// destroyed.
				yield return new WaitForSeconds(fadeOutTime + 0.001f);
			}
		}

		// The jump only runs when fadeOutOnly is false, so with the default of true, jumpOffScreen
		// has no effect.
		if(jumpOffScreen == true && fadeOutOnly == false) 
		{
			//disable collider
			gameObject.GetComponent<Collider>().isTrigger = true;
			
			//get the rigidbody
			Rigidbody rigidBody = gameObject.GetComponent<Rigidbody>();
			
			//detach from parent
			gameObject.transform.parent = null;
			
			//reenable rigidbody features
			rigidBody.isKinematic = false;
			rigidBody.useGravity = true;
			
			//add force, do it RIGHT only
			if(jumpDirectionRight == true && jumpDirectionLeft == false) {
				gameObject.GetComponent<Rigidbody>().AddForce(jumpDirectionForce, 0, 0);
				gameObject.GetComponent<Rigidbody>().AddForce(0, jumpUpwardForce, 0);
			}
			
			//add force go left only
			if(jumpDirectionLeft == true && jumpDirectionRight == false) {
				gameObject.GetComponent<Rigidbody>().AddForce(-jumpDirectionForce, 0, 0);
				gameObject.GetComponent<Rigidbody>().AddForce(0, jumpUpwardForce, 0);
			}
			
			//both left and right
			if(jumpDirectionRight == true && jumpDirectionLeft == true) {
				// The cast gives 0 to 9 and only 6 to 9 pass, so the right side is picked about
				// 40% of the time.
				if ( ((int)(Random.value * 10)) > 5 ) {
					gameObject.GetComponent<Rigidbody>().AddForce(jumpDirectionForce, 0, 0);
					gameObject.GetComponent<Rigidbody>().AddForce(0, jumpUpwardForce, 0);
				}else{
					gameObject.GetComponent<Rigidbody>().AddForce(-jumpDirectionForce, 0, 0);
					gameObject.GetComponent<Rigidbody>().AddForce(0, jumpUpwardForce, 0);
				}
			}
		}

		// When fadeOutOnly is false the fade is not awaited, so effectsTime sets how long the fade
		// or jump plays before destruction.
		if(fadeOut == true || jumpOffScreen == true) {
			if(fadeOutOnly == false) {
				yield return new WaitForSeconds(effectsTime + 0.001f);
			}
		}

        // A weapon is taken down by its own DestroyWeapon; the callback and Destroy only run for
        // objects without one.
        WeaponScript weaponScript = gameObject.GetComponent<WeaponScript>();
        if (weaponScript != null)
        {
            weaponScript.DestroyWeapon();
        }
        else
        {
            if (destroyObjectCall != null)
                destroyObjectCall(); //special callback

            Destroy(gameObject);
        }
	}

	//call to reset the clock
	public void ResetDestroyTimer(float newDestroyTime)
	{
		destroyTime = newDestroyTime;
		StopCoroutine("destoryObject");
		StartCoroutine("destoryObject");
	}
	
	//call to start clock over
	public void ResetDestroyTimer()
	{
		StopCoroutine("destoryObject");
		StartCoroutine("destoryObject");
	}
}
