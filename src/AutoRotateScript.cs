using UnityEngine;

/// <summary>
/// This script automatically rotates the object forever
/// 
/// Use the transform.rotate function to rotate the object at a speed(degrees/second)
/// rotating the object 360 degrees would take a complete revolution (360/(360/s) = 1s)
/// </summary>
public class AutoRotateScript : MonoBehaviour 
{
	//how fast to rotate around axis in degrees per second
	public float rotateSpeedX;
	public float rotateSpeedY;
	public float rotateSpeedZ = 90;
	
    public bool RotateFlag = true;


    public bool doSway;
	public int swayMaxLimit = 10;
    private int swayLimit = 0;
    private bool swayDirection = false;
	
	void Start () 
	{
		
	}

	// Update is called once per frame
	void Update () 
	{
        if (RotateFlag)
        {
            Vector3 rotateVector3 = new Vector3(rotateSpeedX, rotateSpeedY, rotateSpeedZ);
            // Scaling by deltaTime keeps the speed in degrees per second at any frame rate.
            transform.Rotate(rotateVector3 * Time.deltaTime);

        		// The sway counts frames, not seconds, so at a default limit of 10 it flips
        		// direction every 11 frames and swings faster at higher frame rates.
        		if(doSway == true) {		
                swayLimit++;				  
        				if(swayLimit > swayMaxLimit) {
            					swayLimit = 0;
            					rotateSpeedZ *= -1;
        				}
			  }
        }
	}
}
