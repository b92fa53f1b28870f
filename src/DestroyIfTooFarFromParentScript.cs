/*
 * After checkInTime, checks whether parentCollider overlaps a sphere of overlapRadius around this
 * object. If it does not, the delegate is invoked and, if requested, the whole game object is
 * destroyed. If it does, only this component is removed. Each InitScript call starts one check.
 */
using UnityEngine;
using System.Collections;

public class DestroyIfTooFarFromParentScript : MonoBehaviour {
	public delegate void DestroyIfTooFarDelegate();

	protected Collider parentCollider;
	private bool destroyAutomatically = true;
	
	public float overlapRadius = 0.1f;
	public float checkInTime = 0.2f;

	public DestroyIfTooFarDelegate destroyIfTooFarDelegate;
	private DestroyIfTooFarDelegate destroyIfTooFarHandler;


	public void InitScript(Collider iParentCollider, DestroyIfTooFarDelegate iDestroyIfTooFarHandler, bool iDestroyAutomatically, float iOverlapRadius)
	{
		destroyIfTooFarHandler = iDestroyIfTooFarHandler;
		// The handler is kept so that OnDestroy removes the same one it added.
		destroyIfTooFarDelegate += destroyIfTooFarHandler;

		parentCollider = iParentCollider;

		overlapRadius = iOverlapRadius;
		destroyAutomatically = iDestroyAutomatically;
		StartCoroutine(DestroyIfTooFarFromBossEnum());
	}

	public void InitScript(Collider iParentCollider, DestroyIfTooFarDelegate iDestroyIfTooFarHandler, bool iDestroyAutomatically)
	{
		InitScript(iParentCollider, iDestroyIfTooFarHandler, iDestroyAutomatically, overlapRadius);
	}


	private IEnumerator DestroyIfTooFarFromBossEnum()
	{
		yield return new WaitForSeconds(checkInTime);
		Collider[] colliders = Physics.OverlapSphere(transform.position, overlapRadius);
		
		bool needToDestroy = true;
		foreach(Collider oneCollider in colliders) 
		{
			// This skips entries that Unity treats as destroyed.
			if(!oneCollider)
				continue;
			
			if(oneCollider == parentCollider)
			{
				needToDestroy = false;
				break;
			}
		}
		
		if(needToDestroy)
		{
			if(destroyIfTooFarDelegate != null)
			{
				destroyIfTooFarDelegate();
			}
			 
			if(destroyAutomatically)
			{
				Destroy(gameObject);
			}
		}
		else
		{
			Destroy(this);
		}	
	}	

	private void OnDestroy()
	{
		destroyIfTooFarDelegate -= destroyIfTooFarHandler;
	}
}
