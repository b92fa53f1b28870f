using UnityEngine;

public class AutoShakeScript : MonoBehaviour 
{
	//shake every x seconds 
	public double updateTime = 0.6; 
	public float shake_x = .2f;	// x position move from current position
	public float shake_y = .2f;	// y position move from current position
	
	//alternate shake positions on flag
	public bool shakeFlag = true;
	
	private int bladeshifts;
	private double timestamp;

    //flag for random shake, don't use translate, use setposition
    public bool useRandomRadialShake = false;
    public float radialShakeIntensity = 0.3f;
    private Vector3 startShakePosition = Vector3.zero;
	
	void Start () 
	{
        if (useRandomRadialShake == true)
        {
            startShakePosition = transform.position;
        }
        else
        {
            //Adjust the shifting due to the 2 peak start origin
            transform.Translate(shake_x / 2, shake_y / 2, 0);
        }
	}
	
	void Update ()
	{
		// Compares with fixedTime, so shakes happen in physics-step time rather than frame time.
		if(Time.fixedTime - timestamp > updateTime) {
			if(shakeFlag == true) {
				shakeObject();
			}
			timestamp = Time.fixedTime;
		}
	}

    public void stopShake()
    {
        shakeFlag = false;
        if(useRandomRadialShake == true) {
            // Only the radial mode goes back to its start; the translate mode stops wherever the
            // last shake left it.
            transform.position = startShakePosition;
        }
    }
	
	public void shakeObject() 
	{
        if (useRandomRadialShake == true)
        {
            Vector3 randomPlace = startShakePosition + (Random.insideUnitSphere * radialShakeIntensity);
            // Keeps the current depth so the random offset only moves the object in x and y.
            randomPlace.z = transform.position.z;
            transform.position = randomPlace;
        }
        else
        {
				
				// bladeshifts takes turns between 0 and 1, so moves alternate back and forth
				// around the centred start.
				if(bladeshifts < 1) {
					transform.Translate(-shake_x, -shake_y, 0);
					bladeshifts ++;
				}else{
					transform.Translate(shake_x, shake_y, 0);
					bladeshifts ++;
				}		
				if(bladeshifts > 1) {
					bladeshifts = 0; 			
				}
        }
	}
}
