/*
 * Adds each scene behaviour to a bare GameObject, steps Host frames of a chosen length, and checks
 * transforms, sounds and destruction at known moments. Host.Reset at the start of every test
 * clears the objects and playedSounds left by earlier tests. Add builds the object and the
 * component in one call. Near allows 0.01 of error, since positions are sums of frame steps.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The scene behaviours, run by the engine stand-in frame by frame.
public class SceneBehaviourTests
{
	static T Add<T>(string iName) where T : Component { return new GameObject(iName).AddComponent<T>(); }
	static void Near(float iExpected, float iActual) { Assert.True(Math.Abs(iExpected - iActual) < 0.01f, iExpected + " vs " + iActual); }

	[Fact]
	public void RotateScaleShakeSplatBall()
	{
		Host.Reset();
		AutoRotateScript rotate = Add<AutoRotateScript>("Saw");
		BallScript ball = Add<BallScript>("Ball");
		AutoScaleSpriteScript scale = Add<AutoScaleSpriteScript>("Star");
		AutoShakeScript shake = Add<AutoShakeScript>("Blade");
		tk2dSprite sprite = Add<tk2dSprite>("Splat");
		// Index 0 is empty, so a random splat can only be sprites 1 to 4.
		sprite.spriteNames = new List<string> { "", "PaintballSplash0", "PaintballSplash1", "PaintballSplash2", "PaintballSplash3" };
		PaintballSplatScript splat = sprite.gameObject.AddComponent<PaintballSplatScript>();
		// One 0.125 s frame runs the behaviours' first update. Afterwards the splat's scale is
		// uniform and between 0.2 and 0.8.
		Host.Frame(0.125f);
		Assert.InRange(sprite.spriteId, 1, 4);
		Vector3 s = splat.transform.localScale;
		Assert.InRange(s.x, 0.2f, 0.8f);
		Assert.True(s.x == s.y && s.y == s.z);
		Near(0.1f, shake.transform.position.x);
		// Four more 0.125 s frames bring the total to 0.625 s. The star's scale is then 0 and the
		// blade is at y -0.1.
		Host.Run(0.5f, 0.125f);
		Near(0, scale.transform.localScale.x);
		Near(-0.1f, shake.transform.position.y);
		Host.Run(0.625f, 0.125f);
		Near(1, scale.transform.localScale.y);
		Near(0.1f, shake.transform.position.y);
		// stopShake leaves the blade where it was, at y 0.1, rather than moving it back.
		shake.stopShake();
		Host.Run(1.5f, 0.125f);
		Near(0.1f, shake.transform.position.y);
		// The saw turns at 90 degrees a second for 0.125 + 0.5 + 0.625 + 1.5 = 2.75 s, giving
		// 247.5 degrees.
		Near(90 * 2.75f, rotate.transform.eulerAngles.z);
		Assert.Equal(Vector3.zero, ball.transform.position);
	}

	[Fact]
	public void SwayFlipsEvery11FramesAndRadialShakeReturns()
	{
		Host.Reset();
		AutoRotateScript rotate = Add<AutoRotateScript>("Saw");
		rotate.doSway = true;
		AutoShakeScript shake = Add<AutoShakeScript>("Phone");
		shake.useRandomRadialShake = true;
		shake.transform.position = new Vector3(1, 2, 3);
		// Eleven frames at thirty a second. The sway has flipped the speed to -90 after reaching
		// 90 × 11/30 = 33 degrees.
		Host.Run(11 / 30f);
		Near(-90, rotate.rotateSpeedZ);
		Near(33, rotate.transform.eulerAngles.z);
		// Another eleven frames at -90 degrees a second bring the rotation back to 0.
		Host.Run(11 / 30f);
		Near(0, Quaternion.Angle(Quaternion.identity, rotate.transform.rotation));
		// The radial shake stays within 0.3 of its start and never moves z. Unlike the plain
		// shake, stopShake puts it back exactly.
		Assert.InRange(Vector3.Distance(shake.transform.position, new Vector3(1, 2, 3)), 0, 0.3f);
		Near(3, shake.transform.position.z);
		shake.stopShake();
		Assert.Equal(new Vector3(1, 2, 3), shake.transform.position);
	}

	[Fact]
	public void RepeatLoopStartsStopsAndNeverDoubles()
	{
		Host.Reset();
		AudioRepeatScript loop = Add<AudioRepeatScript>("Chainsaw");
		loop.repeatSound = new AudioClip("Buzz");
		loop.playAtTransform = true;
		loop.transform.position = new Vector3(1, 2, 0);
		loop.StartLoop();
		Host.Run(1f, 0.1f);
		Assert.True(loop.IsPlaying());
		// The third sound plays at the object's position because playAtTransform is set.
		Assert.Equal(3, Host.playedSounds.Count);
		Assert.Equal(new Vector3(1, 2, 0), Host.playedSounds[2].position);
		// A second StartLoop while one is playing adds only two sounds in 0.5 s, so the loop is
		// not doubled.
		loop.StartLoop();
		Host.Run(0.5f, 0.1f);
		Assert.Equal(5, Host.playedSounds.Count);
		loop.StopLoop();
		Host.Run(1f, 0.1f);
		Assert.False(loop.IsPlaying());
		Assert.Equal(5, Host.playedSounds.Count);
	}

	[Fact]
	public void CollideSoundNamesSpeedCoolDownAndDrag()
	{
		Host.Reset();
		AudioCollideScript bonk = Add<AudioCollideScript>("Ball");
		// With an empty name list, the slow hit (speed 1) and the hit on another "Ball" both stay
		// silent.
		bonk.collideObjectName = new string[0];
		bonk.collideSound = new AudioClip("Bonk");
		GameObject wall = new GameObject("Wall");
		Host.Frame();
		Host.Collide(bonk.gameObject, wall, new Vector3(1, 0, 0));
		Host.Collide(bonk.gameObject, new GameObject("Ball"), new Vector3(2, 0, 0));
		Assert.Empty(Host.playedSounds);
		Host.Collide(bonk.gameObject, wall, new Vector3(0, 2, 0));
		// The second hit falls within the cool-down, so only one sound plays; after 0.5 s a hit
		// sounds again.
		Host.Collide(bonk.gameObject, wall, new Vector3(0, 2, 0));
		Assert.Equal("Bonk", Host.playedSounds[0].clipName);
		Assert.Single(Host.playedSounds);
		Host.Run(0.5f);
		Host.Collide(bonk.gameObject, wall, new Vector3(0, 2, 0));
		Assert.Equal(2, Host.playedSounds.Count);

		Host.Reset();
		bonk = Add<AudioCollideScript>("Ball");
		bonk.collideObjectName = new string[] { "Wall" };
		bonk.collideSound = new AudioClip("Bonk");
		bonk.soundCoolDown = 0;
		// With no cool-down and one collision allowed before dragging, Floor is silent (not in the
		// list) and the first Wall hit sounds. Later hits need the Hand to be dragged.
		bonk.canCollideTimesUntilDragging = 1;
		DraggableObject drag = Add<DraggableObject>("Hand");
		drag.enabled = false;
		bonk.dragger = drag.gameObject;
		Host.Frame();
		Host.Collide(bonk.gameObject, new GameObject("Floor"), new Vector3(0, 2, 0));
		Host.Collide(bonk.gameObject, new GameObject("Wall"), new Vector3(0, 2, 0));
		Host.Run(0.5f);
		Host.Collide(bonk.gameObject, new GameObject("Wall"), new Vector3(0, 2, 0));
		Assert.Single(Host.playedSounds);
		drag.isBeingDragged = true;
		Host.Run(0.5f);
		Host.Collide(bonk.gameObject, new GameObject("Wall"), new Vector3(0, 2, 0));
		Assert.Equal(2, Host.playedSounds.Count);
		// Once needToBeDraggedToMakeSound is set, a hit while not dragged makes no sound.
		bonk.needToBeDraggedToMakeSound = true;
		Host.Run(0.5f);
		drag.isBeingDragged = false;
		Host.Collide(bonk.gameObject, new GameObject("Wall"), new Vector3(0, 2, 0));
		Assert.Equal(2, Host.playedSounds.Count);
	}

	[Fact]
	public void EmitterStopsThenGoesAndResetRestartsClock()
	{
		Host.Reset();
		ParticleEmitter sparks = Add<ParticleEmitter>("Sparks");
		sparks.gameObject.AddComponent<AutoDestroyEmitterOld>();
		Host.Run(0.5f);
		// The reset at 0.5 s restarts the clock. Emission stops between 0.9 and 1.1 s after it,
		// and the object goes between 3.9 and 4.1 s after it. The assertions on the gameObject use
		// Unity's destroyed-is-false conversion.
		sparks.GetComponent<AutoDestroyEmitterOld>().ResetStopEmitTimer(1f);
		Host.Run(0.9f);
		Assert.True(sparks.emit);
		Host.Run(0.2f);
		Assert.False(sparks.emit);
		Host.Run(2.8f);
		Assert.True(sparks.gameObject);
		Host.Run(0.2f);
		Assert.False(sparks.gameObject);
	}

	[Fact]
	public void ObjectTimerPuffCallbackAndReset()
	{
		Host.Reset();
		AutoDestroyObject junk = Add<AutoDestroyObject>("Junk");
		junk.transform.position = new Vector3(1, 2, 0);
		junk.destroyTime = 1;
		junk.useParticleSystem = true;
		junk.autoDestroyPS = Host.NewPrefab("Puff");
		int calls = 0;
		junk.destroyObjectCall = () => calls++;
		Host.Run(0.5f);
		// The same clock reset for objects. Destruction between 0.9 and 1.1 s after it calls back
		// once and leaves a Puff clone where the object stood.
		junk.ResetDestroyTimer(1f);
		Host.Run(0.9f);
		Assert.True(junk.gameObject);
		Host.Run(0.2f);
		Assert.False(junk.gameObject);
		Assert.Equal(1, calls);
		Assert.Equal(new Vector3(1, 2, 0), GameObject.Find("Puff(Clone)").transform.position);
	}

	[Fact]
	public void FadeAndJumpOffScreenThenDestroy()
	{
		Host.Reset();
		GameObject hat = new GameObject("Hat");
		hat.transform.parent = new GameObject("Boss").transform;
		hat.AddComponent<BoxCollider>();
		Rigidbody body = hat.AddComponent<Rigidbody>();
		body.isKinematic = true;
		tk2dSprite sprite = hat.AddComponent<tk2dSprite>();
		AutoDestroyObject fall = hat.AddComponent<AutoDestroyObject>();
		fall.destroyTime = 0.5f;
		fall.fadeOut = true;
		fall.fadeOutTime = 0.5f;
		fall.fadeOutOnly = false;
		fall.jumpOffScreen = true;
		fall.jumpDirectionRight = true;
		fall.jumpDirectionForce = 100;
		fall.jumpUpwardForce = 200;
		// Past the 0.5 s destroyTime, the hat is detached, made a trigger and dynamic, and
		// launched right and more strongly upward. It is fully faded by 1.2 s but is only gone by
		// 1.6 s.
		Host.Run(0.6f);
		Assert.Null(hat.transform.parent);
		Assert.True(hat.collider.isTrigger);
		Assert.False(body.isKinematic);
		Assert.True(body.velocity.x > 0 && body.velocity.y > body.velocity.x);
		Host.Run(0.6f);
		Assert.Equal(0, sprite.color.a);
		Assert.True(hat);
		Host.Run(0.4f);
		Assert.False(hat);
	}

	[Fact]
	public void TooFarCallsBackAndGoesInReachOnlyScriptGoes()
	{
		Host.Reset();
		BoxCollider boss = Add<BoxCollider>("Boss");
		int calls = 0;
		DestroyIfTooFarFromParentScript near = Add<DestroyIfTooFarFromParentScript>("Blood");
		near.transform.position = new Vector3(0.55f, 0, 0);
		near.InitScript(boss, () => calls++, true);
		DestroyIfTooFarFromParentScript far = Add<DestroyIfTooFarFromParentScript>("Blood");
		far.transform.position = new Vector3(3, 0, 0);
		far.InitScript(boss, () => calls++, true);
		DestroyIfTooFarFromParentScript kept = Add<DestroyIfTooFarFromParentScript>("Arrow");
		kept.transform.position = new Vector3(0, 3, 0);
		kept.InitScript(boss, () => calls++, false, 1f);
		// At 0.15 s all three scripts remain. By 0.25 s, near's script has gone but its object
		// stays, far's object is destroyed, and kept stays. The callback has run twice.
		Host.Run(0.15f);
		Assert.True(near && far && kept);
		Host.Run(0.1f);
		Assert.False(near);
		Assert.True(near.gameObject);
		Assert.False(far.gameObject);
		Assert.True(kept.gameObject);
		Assert.Equal(2, calls);
	}

	[Fact]
	public void DetonatesOnceAfterDelay()
	{
		Host.Reset();
		DetonatableObjectScript bomb = Add<DetonatableObjectScript>("Bomb");
		DetonatableObjectScript dud = Add<DetonatableObjectScript>("Dud");
		dud.DoDestroyOnDetonate = false;
		int calls = 0;
		bomb.detonateCall = () => calls++;
		// Adding 10 for the dud makes a total of 11 mean one bomb call and one dud call, so the
		// repeated DetonateNow counted once. Both fire between 0.3 and 0.5 s; only the dud's
		// object survives.
		dud.detonateCall = () => calls += 10;
		bomb.DetonateNow();
		bomb.DetonateNow();
		dud.DetonateNow();
		Host.Run(0.3f);
		Assert.Equal(0, calls);
		Host.Run(0.2f);
		Assert.Equal(11, calls);
		Assert.False(bomb.gameObject);
		Assert.True(dud.gameObject);
	}
}
