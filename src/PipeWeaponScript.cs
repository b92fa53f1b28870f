/*
 * Runs a melee pipe. Fast hits on a boss body part shake the boss head and body with alternating
 * sideways forces and count down hitsLeft. When the hits run out, the crank sprite switches and
 * the water particles and a looping sound turn on for timerStayOn seconds. Then the water stops
 * and the count resets. On boss death in rated-R mode, a fast enough pipe severs the head.
 */
using UnityEngine;

public class PipeWeaponScript : MeleeWeaponScript
{
	protected float minVelocityToVibrate = 10.0f;
	protected float timesToVibrate = 10.0f;
	public float[] vibrateForce = new float[]{2000.0f, 2000.0f};
	protected float timeBetweenVibration = 0.02f;
	
	protected float vibrateDelay;
	protected float vibrateNum;
	
	protected float hitsLeft;
	protected float crankAngle = 90.0f;
	protected float numOfHits = 10.0f;
	protected bool waterOn;
	protected float direction = 1.0f;
	public GameObject crankOff;
	public GameObject crankOn;
	
	protected float timerWater;
	protected float timerStayOn = 3.0f;
	
	private BossScript boss;
	
	protected override void Start()
	{
		base.Start();
		boss = PlayScene.instance.GetBoss();
		hitsLeft = numOfHits;
		// Unsubscribed in OnDestroy, so a destroyed pipe no longer receives boss deaths.
		BossScript.bossDeathDelegate += bossDeathHandler;
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
		
		BossScript.bossDeathDelegate -= bossDeathHandler;
	}

	// Update is called once per frame
	protected override void Update()
	{
		base.Update();
		
		if(vibrateDelay > 0)
		{
			vibrateDelay -= Time.deltaTime;
		}
		if(boss != null && vibrateNum > 0.0f && vibrateDelay <= 0.0f)
		{
			// Each pulse alternates direction and shrinks linearly. With 10 pulses and force 2000,
			// they run 2000, -1800, 1600 and so on down to 200, one every 0.02 s.
			boss.head.rigidbody.AddRelativeForce(vibrateForce[weaponLevelInInt]*(vibrateNum/timesToVibrate)*direction, 0,0);
			boss.body.rigidbody.AddRelativeForce(vibrateForce[weaponLevelInInt]*(vibrateNum/timesToVibrate)*direction, 0,0);
			vibrateNum--;
			vibrateDelay = timeBetweenVibration;
			direction*= -1.0f;
		}
		
		// waterOn makes this run once per cycle, even though extra hits drive hitsLeft below zero.
		if(hitsLeft <= 0.0f && !waterOn)
		{
			if(crankOn != null && crankOff != null)
			{
				crankOff.GetComponent<tk2dSprite>().color = new Color(0,0,0,0);
				crankOn.GetComponent<tk2dSprite>().color = new Color(1,1,1,1);
			}
			gameObject.transform.Find("WaterPS").particleSystem.enableEmission = true;
			gameObject.GetComponent<AudioRepeatScript>().StartLoop();
			waterOn = true;
		}
		
		if(waterOn)
		{
			timerWater += Time.deltaTime;
		}
		
		// After 3 s of water, hitsLeft returns to 10 and the crank sprites swap back by alpha.
		if(timerWater >= timerStayOn)
		{
			hitsLeft = numOfHits;
			if(crankOn != null && crankOff != null)
			{
				crankOn.GetComponent<tk2dSprite>().color = new Color(0,0,0,0);
				crankOff.GetComponent<tk2dSprite>().color = new Color(1,1,1,1);
			}
			gameObject.transform.Find("WaterPS").particleSystem.enableEmission = false;
			gameObject.GetComponent<AudioRepeatScript>().StopLoop();
			waterOn = false;
			timerWater = 0.0f;
		}
	}

	protected override void OnCollisionEnter(Collision iCollision)
	{
		base.OnCollisionEnter(iCollision);
		
		float tempVelocity = gameObject.rigidbody.velocity.sqrMagnitude;
		// Compares squared speed, so 10 means about 3.16 units per second.
		if(tempVelocity >= minVelocityToVibrate && boss != null && iCollision.gameObject.tag == GHConst.TAG_BODY_PART)
		{
			hitsLeft--;
			vibrateNum = timesToVibrate;
		}
	}
	
	private void bossDeathHandler(bool iIsDramaticKill, BossID iBossID, WeaponID iWeaponID, BodyPart iBodyPart)
	{
	    if (GameModel.isRatedR)
        {
           // A squared speed of 50 is about 7.07 units per second.
           if(gameObject.rigidbody.velocity.sqrMagnitude >= 50.0f)
			{
		        //Remove the head
		        PlayScene.instance.GetBoss().SeverBossLimb(BodyPartType.Head,gameObject.rigidbody.velocity, false);
			}
        }		
	}
}
