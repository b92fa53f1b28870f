/*
 * Drags a rigidbody with a spring. touchBegan creates a kinematic dragger with a SpringJoint
 * attached to draggedObject, touchMoved moves the dragger to the touch's world point, and
 * touchEnded destroys it and may add a flick force. Emitters and audio loops switch state on begin
 * and end. Update ends a drag held longer than resetTouchTime. The drag state is set on
 * draggedObject's DraggableObject, which notifies its delegate.
 */
using UnityEngine;
using System.Collections;

public class DraggableObject : MonoBehaviour 
{
	public delegate void DraggingObjectDelegate(bool iIsBeingDragged);


	public bool isDraggable = true;
	public bool isBeingDragged;

	private SpringJoint springJoint;
	private GameObject dragger;
	public GameObject draggedObject;

	public bool attachToCenterOfMass;
	public bool canFlick;

	protected Vector3 beginPosition;
	protected bool flickExpired;

	public Collider colliderToDisable;
	
	public float SPRING_MULTIPLIER = 3000f;
	public float MAX_FORCE = 1000f;
	/// <summary>
	/// A flick counts only if the touch ends within this many seconds of its start.
	/// </summary>
	protected float MAX_FLICK_TIME = 0.5f;

	public DraggingObjectDelegate draggingObjectDelegate;

	public bool animateEmmiters;
	public bool turnEmmiterOn;
	public GameObject[] emmiters;
	
	public bool animateAudio;
	public bool turnAudioOn;
	public GameObject[] audioGameObjects;

	protected float resetTouchTimer;
	/// <summary>
	/// This is the limit in seconds after which Update ends a drag by force.
	/// </summary>
	protected float resetTouchTime = 300f;
	
	protected virtual void Start()
	{
		if(draggedObject == null)
		{
			draggedObject = gameObject;
		}

		if(animateEmmiters == true)
		{
			for (int i = 0; i < emmiters.Length; i++)
			{
				GameObject emmiterGO = emmiters[i];
				ParticleEmitter currentEm = emmiterGO.GetComponent<ParticleEmitter>();
				// At rest the emitters take the opposite of the state they have while dragged.
				currentEm.emit = !turnEmmiterOn;
			}
		}

		if(animateAudio == true)
		{
			for (int i = 0; i < audioGameObjects.Length; i++)
			{
				GameObject gameObject = audioGameObjects[i];
				AudioRepeatScript audioScript = gameObject.GetComponent<AudioRepeatScript>();

				if(turnAudioOn == true)
				{
					audioScript.StopLoop();
				}
			}
		}
	}
	
	protected virtual void Update()
	{
		if(isBeingDragged == true)
		{
			resetTouchTimer += Time.deltaTime;
			if(resetTouchTimer > resetTouchTime)
			{
				// A timed-out drag ends as if the touch were released, with no flick.
				touchEnded(Vector3.zero, false);
				resetTouchTimer = 0;
			}
		}
	}
	
	void OnDestroy()
	{
		if(dragger != null)
		{
			Destroy(dragger);
		}
	}

	public virtual void touchBegan(Vector3 iPosition)
	{
		if(draggedObject == null)
		{
			draggedObject = gameObject;
		}

		Vector3 localPosition = draggedObject.transform.position;
		localPosition.z = draggedObject.transform.position.z;

		// When the dragger is destroyed, the joint reference compares as false, so each drag
		// builds a new dragger.
		if(!springJoint)
		{
			dragger = new GameObject("Rigidbody dragger");
			BoxCollider boxColldier = dragger.AddComponent("BoxCollider") as BoxCollider;
			float boxSize = 0.001f;
			boxColldier.size = new Vector3(boxSize, boxSize, boxSize);
			boxColldier.isTrigger = true;
			dragger.transform.position = localPosition;
			
			Rigidbody rb = dragger.AddComponent("Rigidbody") as Rigidbody;
			springJoint = dragger.AddComponent("SpringJoint") as SpringJoint;
			// Being kinematic, the dragger is moved only by touchMoved and not by physics.
			rb.isKinematic = true;
		}

		if(attachToCenterOfMass == true)
		{
			// Attach to center of mass:
			Vector3 localCenterOfMass = draggedObject.transform.TransformDirection(draggedObject.rigidbody.centerOfMass) + draggedObject.transform.position;
			localCenterOfMass = springJoint.transform.InverseTransformPoint(localCenterOfMass);  

			springJoint.anchor = localCenterOfMass;
		}
		else
		{
			// Attach to center of mass (localized) with shortened code:
			Vector3 localCenterOfMass = draggedObject.transform.TransformDirection(draggedObject.rigidbody.centerOfMass) + draggedObject.transform.position;
			localCenterOfMass = springJoint.transform.InverseTransformPoint(localCenterOfMass);  
			
			springJoint.anchor = localCenterOfMass;
  		}
		
		// The spring scales with mass so that heavier objects follow just as tightly: mass 2 gives
		// 6000.
		springJoint.spring = SPRING_MULTIPLIER * draggedObject.rigidbody.mass;
		springJoint.damper = 0;
		springJoint.maxDistance = 0;
		
		springJoint.connectedBody = draggedObject.rigidbody;

		// draggedObject must carry a DraggableObject, or this call throws.
		draggedObject.GetComponent<DraggableObject>().SetObjectBeingDragged(true);

		if(canFlick == true)
		{
			flickExpired = false;
			beginPosition = iPosition;
			StopCoroutine("startCountingFlickExpiration");
			StartCoroutine("startCountingFlickExpiration");
		}

		if(colliderToDisable != null)
		{
			colliderToDisable.enabled = false;
		}

		if(animateEmmiters == true)
		{
			for (int i = 0; i < emmiters.Length; i++)
			{
				GameObject emmiterGO = emmiters[i];
				ParticleEmitter currentEm = emmiterGO.GetComponent<ParticleEmitter>();
				currentEm.emit = turnEmmiterOn;
			}
		}
		
		if(animateAudio == true)
		{
			for (int i = 0; i < audioGameObjects.Length; i++)
			{
				GameObject gameObject = audioGameObjects[i];
				AudioRepeatScript audioScript = gameObject.GetComponent<AudioRepeatScript>();
				
				if(turnAudioOn == true)
				{
					audioScript.StartLoop();
				}
				else
				{
					audioScript.StopLoop();
				}
			}
		}

		resetTouchTimer = 0;
	}
	
	public virtual void touchMoved(Vector3 iPosition)
	{
		// Only x and y follow the touch; z is kept from draggedObject.
		Vector3 localPosition = Camera.main.ScreenToWorldPoint(iPosition);
		localPosition.z = draggedObject.transform.position.z;
		if(dragger != null)
		{
			dragger.transform.position = localPosition;
		}
	}
	
	public virtual void touchEnded(Vector3 iPosition, bool iCanFlick)
	{
		// A flick needs canFlick, the caller's flag, and an end within MAX_FLICK_TIME of the
		// start.
		if(canFlick == true && iCanFlick == true && flickExpired == false)
		{
			Debug.Log("Performing Flick");
			Vector3 localDirection = (iPosition - beginPosition);
		
			float impulse = 30;
			
			// The force is the drag distance times 30: dx 20 and dy -5 give 600 and -150 before
			// clamping.
			float xi = (impulse * localDirection.x);
			float yi = (impulse * localDirection.y);
			// Each component is capped at MAX_FORCE either way, e.g. dx=50 gives 1500, clipped to
			// 1000, before scaling by mass.
			if(xi > MAX_FORCE)
			{
				xi = MAX_FORCE;
			}
			if(yi > MAX_FORCE)
			{
				yi = MAX_FORCE;
			}
			if(xi < -MAX_FORCE) xi = -MAX_FORCE;
			if(yi < -MAX_FORCE) yi = -MAX_FORCE;
			
			draggedObject.rigidbody.AddForce(new Vector3(xi * draggedObject.rigidbody.mass, yi * draggedObject.rigidbody.mass, 0));
		}

		if(colliderToDisable != null)
		{
			colliderToDisable.enabled = true;
		}

		destryoDragger();
		
		if(animateEmmiters == true)
		{
			for (int i = 0; i < emmiters.Length; i++)
			{
				GameObject emmiterGO = emmiters[i];
				ParticleEmitter currentEm = emmiterGO.GetComponent<ParticleEmitter>();
				currentEm.emit = !turnEmmiterOn;
			}
		}

		if(animateAudio == true)
		{
			for (int i = 0; i < audioGameObjects.Length; i++)
			{
				GameObject gameObject = audioGameObjects[i];
				AudioRepeatScript audioScript = gameObject.GetComponent<AudioRepeatScript>();
				
				// The audio is returned to its rest state: if it loops while dragged it is
				// stopped, and otherwise it is restarted.
				if(turnAudioOn == false)
				{
					audioScript.StartLoop();
				}
				else
				{
					audioScript.StopLoop();
				}
			}
		}
	}

	public virtual void touchEnded(Vector3 iPosition)
	{
		touchEnded(iPosition, false);
	}
	
	public virtual void destryoDragger()
	{
		if(draggedObject != null)
		{
			draggedObject.GetComponent<DraggableObject>().SetObjectBeingDragged(false);
		}

		Destroy(dragger);
	}

	private void SetObjectBeingDragged(bool iIsBeingDragged)
	{
		isBeingDragged = iIsBeingDragged;

		if(draggingObjectDelegate != null)
		{
			draggingObjectDelegate(iIsBeingDragged);
		}
	}

	IEnumerator startCountingFlickExpiration()
	{
		yield return new WaitForSeconds(MAX_FLICK_TIME);
		flickExpired = true;
	}
}
