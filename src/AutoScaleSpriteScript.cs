/*
 * Pulses the object's scale with alternating GHTool.ScaleTo calls toward scaleMin and then
 * scaleMax. Update starts a new tween, lasting scaleTime, each time scaleTimer passes scaleTime.
 */
using UnityEngine;

public class AutoScaleSpriteScript : MonoBehaviour 
{
	
	protected float scaleTimer;
	public float scaleTime = 0.5f;
	public Vector3 scaleMax = Vector3.one;
	public Vector3 scaleMin = Vector3.zero;
	public bool autostart = true;
	private bool scalingDown = true;
	public EZAnimation.EASING_TYPE easingType = EZAnimation.EASING_TYPE.QuadraticIn;
	
	void Start () 
	{
		if(autostart) 
		{
			// Prefilling the timer makes the first Update start shrinking at once; without
			// autostart, the first shrink waits scaleTime.
			scaleTimer = scaleTime;	
		}
	}
	
	void Update () 
	{
		scaleTimer += Time.deltaTime;
		
		if(scaleTimer > scaleTime) 
		{
			if(scalingDown) {
				GHTool.ScaleTo(gameObject, scaleMin, scaleTime, 
				                0, easingType, null, null);	
				scalingDown = false;
			}else{
				GHTool.ScaleTo(gameObject, scaleMax, scaleTime, 
				                0, easingType, null, null);				
				scalingDown = true;
			}
			scaleTimer = 0;
		}
	}
}
