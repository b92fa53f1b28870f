/*
 * Starts a play scene with its boss, builds one weapon manager, and makes weapons through
 * TouchWeapon taps. These are driven into boss parts with Host.Collide and trigger calls, and the
 * tests check HP, wounds, sounds, particle clones, joints and facing. Weapons are found by the
 * clone name each Throw expects. Cool-downs are cleared by stepping Host.Run, usually 0.5 s or
 * more. The boss, Host's objects and sounds, and GameModel.isRatedR are all static; tests that
 * turn rated R on reset it in a finally block so a failing assertion cannot leave it on.
 */
using UnityEngine;
using Xunit;
using TouchType = CustomBossButtonScript.TouchType;

// Weapons made by their managers on the spawned boss, hit by the host's collisions and triggers.
public class WeaponTests
{
	/// <summary>
	/// Read on each use, since every StartPlay resets Host and spawns a new boss.
	/// </summary>
	static BossScript Boss { get { return PlayScene.instance.GetCurrentBoss(); } }
	static GameObject Head { get { return Boss.head.gameObject; } }

	// The play scene with its boss, then the weapon's manager (WeaponManager.current).
	static WeaponManager StartPlay(System.Func<WeaponManager> iBuildManager)
	{
		Host.Reset();
		Scene.BuildGameModel();
		Scene.BuildPlayScene();
		Host.Frame();
		Host.Frame();
		return iBuildManager();
	}

	// A swipe on empty space that ends at iEnd; the new weapon has had its Start.
	static T Throw<T>(WeaponManager iManager, Vector3 iEnd, string iName) where T : WeaponScript
	{
		// A null object with equal start and end is a tap on empty space at iEnd. Throw returns
		// null when nothing was made, for example at the limit or in a slot the level does not
		// allow.
		iManager.TouchWeapon(null, iEnd, iEnd, TouchType.OnEnded);
		Host.Frame();
		GameObject go = GameObject.Find(iName + "(Clone)");
		return go == null ? null : go.GetComponent<T>();
	}

	static void Hit(WeaponScript iWeapon, GameObject iPart, float iSpeed, Collider iThisCollider = null)
	{
		// The velocity is set first so the collision carries a speed of iSpeed along x, and speed
		// thresholds are measured against it.
		iWeapon.rigidbody.velocity = new Vector3(iSpeed, 0, 0);
		Host.Collide(iWeapon.gameObject, iPart, iWeapon.rigidbody.velocity, iThisCollider);
	}

	/// <summary>
	/// The head counts as severed once its HingeJoint has no connected body.
	/// </summary>
	static bool HeadOn() { return Boss.head.GetComponent<HingeJoint>().connectedBody != null; }

	static bool Played(string iClip) { return Host.playedSounds.Exists(s => s.clipName == iClip); }

	[Fact]
	public void TouchesThrowPitchforksIntoTheSlotsTheLevelAllows()
	{
		WeaponManager manager = StartPlay(Scene.BuildPitchforkManager);
		// Screen centre is world (0, 0); 64 pixels a unit. A swipe at (-3, 3) to the right.
		foreach (TouchPhase phase in new TouchPhase[]{TouchPhase.Began, TouchPhase.Moved, TouchPhase.Ended})
		{
			Assert.Null(GameObject.Find("Pitchfork(Clone)"));
			// The screen centre is at (480, 320). 480 - 192 = 288 px is x -3, one extra 64 px step
			// moves the later phases to x -2, and 320 + 192 puts y at 3.
			Host.SetTouches(new Touch { phase = phase, position = new Vector2(480 - 192 + (phase == TouchPhase.Began ? 0 : 64), 320 + 192) });
			Host.Frame();
		}
		// The swipe does not grab the boss body. The pitchfork appears at the swipe's end, x -2.
		Assert.False(Boss.body.GetComponent<DraggableObject>().isBeingDragged);
		Host.SetTouches();
		GameObject p1 = GameObject.Find("Pitchfork(Clone)");
		Assert.Equal(-2, p1.transform.position.x, 3);
		Assert.Equal(10, p1.rigidbody.velocity.x, 3);

		// A tap aims at the boss's body.
		PitchforkWeaponScript p2 = Throw<PitchforkWeaponScript>(manager, new Vector3(-3, 3, 0), "Pitchfork2");
		Assert.Equal(new Vector3(30, -30, 0), p2.rigidbody.velocity);
		// Pitchfork3 is refused at weapon level 0 and allowed at level 1.
		Assert.Null(Throw<WeaponScript>(manager, Vector3.zero, "Pitchfork3"));
		manager.weaponLevel = 1;
		Assert.NotNull(Throw<WeaponScript>(manager, Vector3.zero, "Pitchfork3"));
	}

	[Fact]
	public void DestroyWeaponTellsTheManagerAndAtTheLimitTheOldestGoes()
	{
		WeaponManager manager = StartPlay(Scene.BuildPitchforkManager);
		// destroyTime is set on the prefab, so later clones of it live about 1 s.
		manager.weaponPrefab.GetComponent<WeaponScript>().destroyTime = 1;
		WeaponScript p1 = Throw<WeaponScript>(manager, Vector3.zero, "Pitchfork");
		Throw<WeaponScript>(manager, Vector3.zero, "Pitchfork2");
		// DestroyWeapon tells the manager, so the frame after it frees a slot for the new
		// Pitchfork.
		p1.DestroyWeapon();
		Host.Frame();
		Throw<WeaponScript>(manager, Vector3.zero, "Pitchfork");
		Host.Run(1.1f);
		Assert.NotNull(GameObject.Find("Pitchfork2(Clone)"));

		// Gone without telling the manager: it is at its limit, so the oldest makes room.
		Object.Destroy(GameObject.Find("Pitchfork(Clone)"));
		Host.Frame();
		// The new pitchfork is made at once. Pitchfork2, the oldest, goes between 0.9 and 1.1 s
		// later.
		Assert.NotNull(Throw<WeaponScript>(manager, Vector3.zero, "Pitchfork"));
		Host.Run(0.9f);
		Assert.NotNull(GameObject.Find("Pitchfork2(Clone)"));
		Host.Run(0.2f);
		Assert.Null(GameObject.Find("Pitchfork2(Clone)"));
	}

	[Fact]
	public void PitchforkHitsAtSpeedOncePerCoolDownAndBleeds()
	{
		WeaponManager manager = StartPlay(Scene.BuildPitchforkManager);
		WeaponScript pitchfork = Throw<WeaponScript>(manager, new Vector3(-1, 1.2f, 0), "Pitchfork");
		// Speed 1 does no damage. Of the two speed-5 hits, only the first counts, because the
		// second falls within the cool-down.
		Hit(pitchfork, Head, 1);
		Assert.Equal(100f, Boss.currentHP);
		Hit(pitchfork, Head, 5);
		Hit(pitchfork, Head, 5);
		Assert.Equal(99f, Boss.currentHP);
		Assert.NotNull(Boss.head.GetWoundScriptByType(WoundID.Cut));
		Assert.True(Played("PitchforkHitBoss"));
		Assert.Equal(Head.transform.position, GameObject.Find("PS_PitchforkHit(Clone)").transform.position);
		Assert.True(Boss.head.rigidbody.velocity.y > 0);
		tk2dSprite blood = pitchfork.transform.Find("Blood").GetComponent<tk2dSprite>();
		Assert.Equal("PitchforkBlood1", blood.spriteNames[blood.spriteId]);
		Host.Run(0.5f);
		Hit(pitchfork, Head, 5);
		Assert.Equal(98f, Boss.currentHP);

		// Blood reaches level 2 on the third hit when hits 2 and 3 both bleed (50% each).
		bool level2 = false;
		// Each try succeeds with chance 0.25, so all 40 failing has a chance of about 0.75^40,
		// roughly 0.00001.
		for (int i = 0; i < 40 && !level2; i++)
		{
			pitchfork.DestroyWeapon();
			Host.Frame();
			pitchfork = Throw<WeaponScript>(manager, new Vector3(-1, 1.2f, 0), "Pitchfork");
			for (int hit = 0; hit < 3; hit++, Host.Run(0.5f)) Hit(pitchfork, Head, 5);
			blood = pitchfork.transform.Find("Blood").GetComponent<tk2dSprite>();
			level2 = blood.spriteNames[blood.spriteId] == "PitchforkBlood2";
		}
		Assert.True(level2);
	}

	// Held, hit more than hitsToStab times (head or body only); returns the tip's joints.
	static HingeJoint[] Stab(WeaponScript iPitchfork, GameObject iSixthPart)
	{
		// Seven hits 0.5 s apart, with the sixth on iSixthPart, the part where a hit does not
		// stab.
		for (int hit = 0; hit < 7; hit++, Host.Run(0.5f)) Hit(iPitchfork, hit == 5 ? iSixthPart : Head, 5);
		return iPitchfork.GetComponentsInChildren<HingeJoint>();
	}

	[Fact]
	public void HeldPitchforkStabsAndUnstabsAfterStabTimeOrWhenPulledAway()
	{
		WeaponManager manager = StartPlay(Scene.BuildPitchforkManager);
		WeaponScript pitchfork = Throw<WeaponScript>(manager, new Vector3(-1, 1.2f, 0), "Pitchfork");
		DraggableObject drag = pitchfork.GetComponent<DraggableObject>();
		drag.touchBegan(Vector3.zero);
		// The sixth hit, on a hand, does not stab; the seventh, on the head, does.
		HingeJoint[] joints = Stab(pitchfork, Boss.leftHand.gameObject);
		Assert.Equal(2, joints.Length);
		Assert.Same(Boss.head.rigidbody, joints[0].connectedBody);
		Assert.True(pitchfork.collider.isTrigger);
		// The pitchfork is still stuck after 4 s and free after 5 s; its collider stops being a
		// trigger.
		Host.Run(4);
		Assert.Equal(2, pitchfork.GetComponentsInChildren<HingeJoint>().Length);
		Host.Run(1);
		Assert.Empty(pitchfork.GetComponentsInChildren<HingeJoint>());
		Assert.False(pitchfork.collider.isTrigger);

		// Pulled away from the stabbed part.
		Assert.Equal(2, Stab(pitchfork, Head).Length);
		// Moving the pitchfork one unit from the stabbed head pulls it out on the next frame.
		pitchfork.transform.position += new Vector3(1, 0, 0);
		Host.Frame();
		Assert.Empty(pitchfork.GetComponentsInChildren<HingeJoint>());

		// Released while stuck: a fake stays on the head; a finger on it takes the real pitchfork, stuck again.
		Host.Run(1);
		Stab(pitchfork, Head);
		// Letting go while stuck leaves a FakePitchfork on the head and moves the real one off
		// screen.
		drag.touchEnded(Vector3.zero);
		Host.Frame();
		GameObject fake = GameObject.Find("FakePitchfork(Clone)");
		Vector3 stuckAt = fake.transform.position;
		Assert.Equal(GHConst.POS_OFF_SCREEN, pitchfork.transform.position);
		// The fake's world position is turned into screen pixels at 64 per unit. Comparisons with
		// null use Unity's equality for destroyed objects.
		BossTests.Touch(TouchPhase.Began, 64 * stuckAt.x, 64 * stuckAt.y);
		Host.Frame();
		Assert.True(fake == null);
		Assert.True(drag.isBeingDragged);
		Assert.Equal(stuckAt, pitchfork.transform.position);
		joints = pitchfork.GetComponentsInChildren<HingeJoint>();
		Assert.Equal(2, joints.Length);
		Assert.Same(Boss.head.rigidbody, joints[1].connectedBody);

		// Let go again: the new fake stays until stabTime.
		BossTests.Touch(TouchPhase.Ended, 64 * stuckAt.x, 64 * stuckAt.y);
		fake = GameObject.Find("FakePitchfork(Clone)");
		Assert.NotNull(fake);
		Host.Run(5);
		Assert.True(fake == null);
		Assert.Empty(pitchfork.GetComponentsInChildren<HingeJoint>());
	}

	[Fact]
	public void RatedRStabSeversTheHeadAndUnstabPutsItBack()
	{
		WeaponManager manager = StartPlay(Scene.BuildPitchforkManager);
		GameModel.isRatedR = true;
		try
		{
			WeaponScript pitchfork = Throw<WeaponScript>(manager, new Vector3(-1, 1.2f, 0), "Pitchfork");
			pitchfork.GetComponent<DraggableObject>().touchBegan(Vector3.zero);
			bool severed = false;
			// The loop's step runs Host.Run(5) once more after the sever, so by the HeadOn check
			// the unstab has put the head back at its rest position.
			for (int i = 0; i < 30 && !severed; i++, Host.Run(5))
			{
				Stab(pitchfork, Head);
				severed = !HeadOn();
			}
			Assert.True(severed);
			Assert.True(HeadOn());
			Assert.Equal(new Vector3(0, 1.2f, -0.5f), Boss.head.transform.position);
		}
		finally { GameModel.isRatedR = false; }
	}

	[Fact]
	public void DraggedPitchforkAimsAtTheBossAndFlipsWithACoolDown()
	{
		WeaponManager manager = StartPlay(Scene.BuildPitchforkManager);
		WeaponScript pitchfork = Throw<WeaponScript>(manager, new Vector3(-2, 0, 0), "Pitchfork");
		pitchfork.GetComponent<DraggableObject>().touchBegan(Vector3.zero);
		Host.Frame();
		// While dragged, the pitchfork is frozen in z and rotation. At x -2, left of the boss, it
		// faces it with a scale x of -1.
		Assert.Equal(RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation, pitchfork.rigidbody.constraints);
		Assert.Equal(-1, pitchfork.transform.localScale.x);
		Assert.NotEqual(Quaternion.identity, pitchfork.transform.rotation);
		pitchfork.transform.position = new Vector3(2, 0, 0);
		Host.Frame();
		Assert.Equal(-1, pitchfork.transform.localScale.x);
		// Moving it to the right does not flip it on the next frame; the flip waits out a
		// cool-down of under 0.3 s. Releasing it clears the constraints.
		Host.Run(0.3f);
		Assert.Equal(1, pitchfork.transform.localScale.x);
		pitchfork.GetComponent<DraggableObject>().touchEnded(Vector3.zero);
		Host.Frame();
		Assert.Equal(RigidbodyConstraints.None, pitchfork.rigidbody.constraints);
	}

	[Fact]
	public void PassThroughHitsOncePerCoolDownOnEnterAndWhileStaying()
	{
		WeaponManager manager = StartPlay(() => Scene.BuildWeaponManager(Scene.BuildPassThroughPrefab()));
		PassThroughWeaponScript weapon = Throw<PassThroughWeaponScript>(manager, Vector3.zero, "PassThrough");
		// Two enters and a stay inside one cool-down cost a single point. The stay is ignored
		// until activateTriggerStay is set.
		Host.TriggerEnter(weapon.gameObject, Boss.head.collider);
		Host.TriggerEnter(weapon.gameObject, Boss.body.collider);
		Host.TriggerStay(weapon.gameObject, Boss.head.collider);
		Assert.Equal(99f, Boss.currentHP);
		Assert.True(Played("PassThroughHitBoss"));
		Host.Run(0.6f);
		Host.TriggerEnter(weapon.gameObject, Boss.head.collider);
		weapon.activateTriggerStay = true;
		Host.TriggerStay(weapon.gameObject, Boss.head.collider);
		Assert.Equal(98f, Boss.currentHP);
		Host.Run(0.6f);
		// After the 0.6 s cool-down, a stay alone is enough to hit again.
		Host.TriggerStay(weapon.gameObject, Boss.head.collider);
		Assert.Equal(97f, Boss.currentHP);
	}

	[Fact]
	public void PlankSpikeSticksAtLowSpeedAndRatedRDropsTheHead()
	{
		WeaponManager manager = StartPlay(() => Scene.BuildWeaponManager(Scene.BuildPlankPrefab()));
		WeaponScript plank = Throw<WeaponScript>(manager, Vector3.zero, "Plank");
		Collider spike = plank.transform.Find("spike").collider;
		// Only the spike sticks, and only slowly: the spike at speed 3 and the body at speed 1
		// both fail, while the spike at speed 1 makes a joint on the head with breakForce 50.
		Hit(plank, Head, 3, spike);
		Hit(plank, Head, 1);
		Assert.Null(plank.GetComponent<HingeJoint>());
		Hit(plank, Head, 1, spike);
		HingeJoint joint = plank.GetComponent<HingeJoint>();
		Assert.Same(Boss.head.rigidbody, joint.connectedBody);
		Assert.Equal(50f, joint.breakForce);
		Assert.True(Played("PlankHit"));
		Assert.NotNull(GameObject.Find("PS_PlankHit(Clone)"));

		// The first pass (not rated R) must never sever in 30 tries; the second (rated R) must.
		// The head is back 3 s later.
		for (int rated = 0; rated < 2; rated++)
		{
			GameModel.isRatedR = rated == 1;
			bool severed = false;
			try
			{
				for (int i = 0; i < 30 && !severed; i++, Host.Run(0.6f))
				{
					Hit(plank, Head, 1, spike);
					severed = !HeadOn();
				}
			}
			finally { GameModel.isRatedR = false; }
			Assert.Equal(rated == 1, severed);
		}
		Host.Run(3);
		Assert.True(HeadOn());
	}

	[Fact]
	public void PipeShakesTheBossRunsWaterAfterTenHitsAndRatedRSeversOnDeath()
	{
		WeaponManager manager = StartPlay(() => Scene.BuildWeaponManager(Scene.BuildPipePrefab()));
		WeaponScript pipe = Throw<WeaponScript>(manager, Vector3.zero, "Pipe");
		ParticleSystem water = pipe.transform.Find("WaterPS").particleSystem;
		// The slow tenth hit (speed 3) shakes the boss but does not count, so water starts only at
		// the next speed-4 hit. The water and the sound loop stop within 3.1 s.
		for (int i = 0; i < 9; i++) Hit(pipe, Head, 4);
		Hit(pipe, Head, 3);
		Host.Frame();
		Assert.NotEqual(0, Boss.body.rigidbody.velocity.x);
		Assert.False(water.enableEmission);
		Hit(pipe, Head, 4);
		Host.Frame();
		Assert.True(water.enableEmission);
		Assert.True(pipe.GetComponent<AudioRepeatScript>().IsPlaying());
		Host.Run(3.1f);
		Assert.False(water.enableEmission);
		Assert.False(pipe.GetComponent<AudioRepeatScript>().IsPlaying());

		GameModel.isRatedR = true;
		Boss.currentHP = 1;
		// Waiting 0.5 s clears the cool-down, so the speed-8 hit kills the boss at 1 HP and, with
		// rated R on, severs the head.
		Host.Run(0.5f);
		try { Hit(pipe, Head, 8); }
		finally { GameModel.isRatedR = false; }
		Assert.True(Boss.IsBossDead());
		Assert.False(HeadOn());
	}

	[Fact]
	public void PepperSprayFollowsTheFingerSpraysInCyclesAndHurtsTheBoss()
	{
		WeaponManager manager = StartPlay(() => Scene.BuildWeaponManager(Scene.BuildPepperSprayPrefab()));
		manager.weaponLevel = 1;
		manager.maxCountPreventsCreation = true;
		WeaponScript spray = Throw<WeaponScript>(manager, new Vector3(-2, 2, 0), "PepperSpray");
		ParticleSystem sprayPS = spray.transform.Find("SprayPS").particleSystem;
		// A finger put on the spray leads it, 64 pixels a unit from the screen centre.
		BossTests.Touch(TouchPhase.Began, 64 * -2, 64 * 2);
		BossTests.Touch(TouchPhase.Moved, 64 * -1, 64 * 1);
		Assert.Equal(new Vector3(-1.5f, 1.5f, -0.27f), spray.transform.position);
		Assert.Equal(-1, spray.transform.localScale.x);

		// Level 1 sprays for 3.5 s from 0.2 s, then rests 0.8 s (the button's slides included).
		Host.Run(0.25f);
		Assert.True(sprayPS.enableEmission);
		Assert.True(Played("Spray"));
		Host.Run(3.4f);
		Assert.True(sprayPS.enableEmission);
		Host.Run(0.2f);
		Assert.False(sprayPS.enableEmission);
		Host.Run(0.8f);
		Assert.True(sprayPS.enableEmission);

		// Each enter costs a point, so two enters take HP from 100 to 98. The boss is pushed up
		// and the head turns slightly less green.
		Host.TriggerEnter(spray.gameObject, Boss.head.collider);
		Host.TriggerEnter(spray.gameObject, Boss.head.collider);
		Assert.Equal(98f, Boss.currentHP);
		Assert.Equal(new Vector3(0, 5, 0), Boss.body.rigidbody.velocity);
		Assert.Equal(0.97f, Boss.head.GetBodyPartSprite().color.g, 3);

		// The touch ends: no slashing until the next one.
		manager.TouchWeapon(null, Vector3.zero, Vector3.zero, TouchType.OnEnded);
		Host.Run(0.25f);
		Host.TriggerEnter(spray.gameObject, Boss.head.collider);
		Assert.Equal(98f, Boss.currentHP);
		manager.TouchWeapon(null, Vector3.zero, Vector3.zero, TouchType.OnBegan);
		bool cried = false;
		// Tears depend on repeated spraying, so the loop sprays for up to 50 s.
		for (int i = 0; i < 200 && !cried; i++, Host.Run(0.25f))
		{
			Host.TriggerEnter(spray.gameObject, Boss.head.collider);
			cried = GameObject.Find("PSTears(Clone)") != null;
		}
		Assert.True(cried);

		// Across the head and straight back: the flip back waits out its cool-down.
		System.Action<float> moveTo = x => { for (int i = 0; i < 10; i++) manager.TouchWeapon(null, Vector3.zero, new Vector3(x, 1, 0), TouchType.OnMoved); };
		moveTo(3);
		Host.Run(0.4f);
		float side = spray.transform.localScale.x;
		moveTo(-3);
		Host.Frame();
		Assert.Equal(-side, spray.transform.localScale.x);
		moveTo(3);
		Host.Frame();
		Assert.Equal(-side, spray.transform.localScale.x);
		Host.Run(0.3f);
		Assert.Equal(side, spray.transform.localScale.x);
	}

	[Fact]
	public void PlatesAutoDestroyAndDetonateThroughDestroyWeapon()
	{
		WeaponManager manager = StartPlay(() => Scene.BuildWeaponManager(Scene.BuildPlatesPrefab()));
		manager.maxCountPreventsCreation = true;
		WeaponScript plates = Throw<PlatesWeaponScript>(manager, Vector3.zero, "Plates");
		// At its limit the manager makes no second plates.
		Throw<WeaponScript>(manager, Vector3.zero, "Plates");
		plates.gameObject.AddComponent<AutoDestroyObject>().destroyTime = 1;
		Host.Run(1.1f);
		Assert.Null(GameObject.Find("Plates(Clone)"));

		plates = Throw<WeaponScript>(manager, new Vector3(0, 0.8f, 0), "Plates");
		Assert.NotNull(plates);
		DetonatableObjectScript detonatable = plates.gameObject.AddComponent<DetonatableObjectScript>();
		int calls = 0;
		detonatable.detonateCall = () => calls++;
		// The second DetonateNow is ignored. The detonation destroys the plates, leaves
		// PS_PlatesHit, pushes the head up and frees the slot for another throw.
		detonatable.DetonateNow();
		detonatable.DetonateNow();
		Host.Run(0.5f);
		Assert.Equal(1, calls);
		Assert.True(plates == null);
		Assert.NotNull(GameObject.Find("PS_PlatesHit(Clone)"));
		Assert.True(Boss.head.rigidbody.velocity.y > 0);
		Assert.NotNull(Throw<WeaponScript>(manager, Vector3.zero, "Plates"));
	}
}
