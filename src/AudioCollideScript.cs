/*
 * Plays a one-shot sound through GHTool.PlaySound when a collision passes several filters: the
 * other object's name, relative speed, optional dragging state, a cooldown and a remaining-hits
 * budget. Start launches a coroutine that calls SlowUpdate five times a second. SlowUpdate counts
 * the cooldown down and refills the hit budget while the dragger's DraggableObject reports it is
 * being dragged. OnCollisionEnter consumes that budget and arms the cooldown whenever it plays.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// For objects with Audio Source that plays when it collides with something
/// </summary>
public class AudioCollideScript : MonoBehaviour 
{
	private const float SLOW_UPDATE_FREQUENCY = 5;

	public string[] collideObjectName;
	public AudioClip collideSound;

	/// <summary>
	/// A negative value means unlimited: -1 is decremented to -2, -3 and so on, and never reaches
	/// the 0 that blocks the sound.
	/// </summary>
	public int canCollideTimesUntilDragging = -1;
	public bool draggingResetsCollideCount = true;

	public float soundCoolDown = 0.3f;

	public GameObject dragger;

    public bool canCollideWithSameType = false;
	public float minVelocity = 2;

	public bool needToBeDraggedToMakeSound = false;

	private int currentRemainCollide;
	private float currentCoolDownTimer;

    public float volume = 1;

	private float SLOW_DELTA;




	void Start() 
	{
		currentRemainCollide = canCollideTimesUntilDragging;	
		StartCoroutine(SlowUpdateIEnum(SLOW_UPDATE_FREQUENCY));
		SLOW_DELTA = 1 / SLOW_UPDATE_FREQUENCY;
	}

	private IEnumerator SlowUpdateIEnum(float frequency) 
	{
		// Infinite loop
		while(gameObject.active) 
		{
			SlowUpdate();
			yield return new WaitForSeconds(SLOW_DELTA);	
		}	
	}

	private void SlowUpdate()
	{
		// Falls back to this object when no dragger is assigned; OnCollisionEnter uses the same
		// rule.
		GameObject tmpDragger = dragger;
		if(tmpDragger == null) {
			tmpDragger = gameObject;
		}
		if(draggingResetsCollideCount) {
			DraggableObject draggableObject = tmpDragger.GetComponent<DraggableObject>();
			if(draggableObject != null && draggableObject.isBeingDragged) {
				currentRemainCollide = canCollideTimesUntilDragging;
			}
		}
		if(currentCoolDownTimer > 0) {
			// Counted down in 0.2-second steps, so a 0.3 cooldown reads 0.1 after one tick and
			// expires on the second tick, between 0.2 and 0.4 seconds after it was set.
			currentCoolDownTimer -= SLOW_DELTA;
		}
	}

	void OnCollisionEnter(Collision collision) 
	{
		if(currentRemainCollide == 0 || currentCoolDownTimer > 0) {
			return;
		}

		bool canPlay = false;
		// An empty name list accepts any object, except one with this object's own name unless
		// canCollideWithSameType is set.
		if(collideObjectName.Length > 0) {
			for(int i = 0; i < collideObjectName.Length; i++) {
				if(collision.gameObject.name.Equals(collideObjectName[i])) {
					canPlay = true;
					break;
				}
			}
		}else{
			canPlay = true;
            if (!canCollideWithSameType && (collision.gameObject.name == gameObject.name))
			{
				canPlay = false;
			}
		}
		// Compares squared relative speed, so the default minVelocity of 2 accepts speeds from
		// about 1.41 upward.
		if(collision.relativeVelocity.sqrMagnitude < minVelocity) {
			canPlay = false;
		}

		if(needToBeDraggedToMakeSound) {
			GameObject tmpDragger = dragger;
			if(tmpDragger == null) {
				tmpDragger = gameObject;
			}
			DraggableObject draggableObject = tmpDragger.GetComponent<DraggableObject>();
			if(draggableObject != null && !draggableObject.isBeingDragged) {
				canPlay = false;
			}
		}

		if(canPlay) {
			currentRemainCollide--;
			currentCoolDownTimer = soundCoolDown;
			GHTool.PlaySound(collideSound, transform.position, volume);
		}
	}
}
