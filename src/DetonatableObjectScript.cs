/*
 * Waits detonateDelay after DetonateNow and then acts once; the detonated flag stops later
 * coroutines. With DoDestroyOnDetonate set, it invokes detonateCall and then either explodes and
 * destroys through WeaponScript or destroys the game object. Without it, it only invokes
 * detonateCall.
 */
using UnityEngine;
using System.Collections;

public class DetonatableObjectScript : MonoBehaviour 
{
    public delegate void DetonateCall();

	public bool canDetonate = true, DoDestroyOnDetonate = true;
	public float detonateDelay = 0.4f;

	private bool detonated = false;
	public DetonateCall detonateCall;

	protected virtual IEnumerator DetonateWithDelayIEnum()
	{
		yield return new WaitForSeconds(detonateDelay);

		if(canDetonate && !detonated && DoDestroyOnDetonate)
		{
			detonated = true;

			WeaponScript weaponScript = gameObject.GetComponent<WeaponScript>();

			if(weaponScript != null && DoDestroyOnDetonate)
			{
				if(detonateCall != null)
				{
					detonateCall();
				}
				weaponScript.DoExplosion(transform.position);
				weaponScript.DestroyWeapon();
			}
			else if(DoDestroyOnDetonate)
			{
				if(detonateCall != null)
				{
					detonateCall();
				}
				Destroy(gameObject);
			}
		}
		else if (canDetonate && !detonated && !DoDestroyOnDetonate && detonateCall != null)
		{
			detonated = true;
			detonateCall();
		}
	}
	
	public virtual void DetonateNow()
	{
		StartCoroutine(DetonateWithDelayIEnum());
	}
}
