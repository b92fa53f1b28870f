using System.Linq;
using UnityEngine;
using Xunit;

// The boss spawned by the play scene's start, hit, wounded and dragged by touches.
public class BossTests
{
	static PlayScene StartPlay(BossID iLastSelected = BossID.BossJoeTeacher)
	{
		// Reset has to come first, because the scene is one static state that every test shares.
		Host.Reset();
		Scene.BuildGameModel();
		GameModel.instance.playerInfo.lastSelectedBoss = iLastSelected;
		PlayScene playScene = Scene.BuildPlayScene();
		// The boss spawns in PlayScene's Start; its parts start on the frame after.
		Host.Frame();
		Host.Frame();
		return playScene;
	}

	/// <summary>
	/// Read anew on each use, so after a switch or reset it gives the boss that was spawned in
	/// place of the old one.
	/// </summary>
	static BossScript Boss { get { return PlayScene.instance.GetCurrentBoss(); } }

	/// <summary>
	/// A tk2dSprite's id is the index of its name in spriteNames, so this reads back the name the
	/// game picked.
	/// </summary>
	static string SpriteName(tk2dSprite iSprite) { return iSprite.spriteNames[iSprite.spriteId]; }

	// One frame of one finger at screen offset (iX, iY) from the centre, where the body is.
	internal static void Touch(TouchPhase iPhase, float iX = 0, float iY = 0)
	{
		// The touch is set for a single frame and then cleared, so the next frame sees no finger
		// at all.
		Host.SetTouches(new Touch { fingerId = 0, phase = iPhase, position = new Vector2(Screen.width / 2f + iX, Screen.height / 2f + iY) });
		Host.Frame();
		Host.SetTouches();
	}

	[Fact]
	public void StartSpawnsLastSelectedBossWithDefaultHPAndEffects()
	{
		BossID told = BossID.None;
		// Records which boss the handler was asked to spawn.
		BossHandler.spawnBossDelegate = iBossID => told = iBossID;
		PlayScene playScene = StartPlay(BossID.BossJack);
		BossHandler.spawnBossDelegate = null;

		Assert.Equal(BossID.BossJack, Boss.bossID);
		Assert.Equal(BossID.BossJack, told);
		Assert.Equal(100f, Boss.currentHP);
		Assert.Same(playScene.bossHandler.psTearsPrefab, Boss.psTearsPrefab);
		Assert.Same(Boss, Boss.head.bossScript);
		Assert.Equal(new Vector3(0, 0, -0.5f), Boss.body.transform.position);
	}

	[Fact]
	public void SwitchBossCarriesHPAndMissingPrefabFallsBackToJoeTeacher()
	{
		PlayScene playScene = StartPlay();
		BossScript oldBoss = Boss;
		// 30 off the default 100 leaves 70, which the switched-in boss is expected to carry over.
		oldBoss.AttackBoss(30, 0, WoundID.NoWound, WeaponID.None, oldBoss.body);
		playScene.bossHandler.SwitchBoss(BossID.BossCustom, Vector3.zero);
		Host.Frame();
		// Once Host.Frame has run the pending destroy, the old boss compares equal to null through
		// the Object == operator.
		Assert.True(oldBoss == null);
		Assert.Equal(BossID.BossCustom, Boss.bossID);
		Assert.Equal(70f, Boss.currentHP);

		// BossEdit has no prefab.
		Assert.Equal(BossID.BossJoeTeacher, playScene.bossHandler.SpawnBoss(BossID.BossEdit, Vector3.one).bossID);
	}

	[Fact]
	public void ResetMoveRemoveReviveKinematic()
	{
		PlayScene playScene = StartPlay();
		BossHandler handler = playScene.bossHandler;
		BossScript boss = Boss;
		boss.AttackBoss(40, 0, WoundID.NoWound, WeaponID.None, boss.body);
		// HP is remembered at 60 (100 - 40) before ResetBosses(false), which respawns the boss
		// with that HP; ResetBosses(true) gives 100 again.
		handler.RememberBossHP();
		handler.ResetBosses(false);
		Host.Frame();
		Assert.True(boss == null);
		Assert.Equal(60f, Boss.currentHP);
		handler.ResetBosses(true);
		Host.Frame();
		Assert.Equal(100f, Boss.currentHP);

		handler.MakeBossKinematic();
		Assert.True(Boss.leftFoot.rigidbody.isKinematic);
		handler.MakeBossNotKinematic();
		Assert.False(Boss.leftFoot.rigidbody.isKinematic);

		handler.RemoveAllBosses();
		Host.Frame();
		Assert.True(handler.GetBoss() == null);
	}

	[Fact]
	public void DeadBossIsToldOnceMovedOnResetAndKilledAgainAfterReload()
	{
		PlayScene playScene = StartPlay();
		BossHandler handler = playScene.bossHandler;
		BossScript boss = Boss;
		int deaths = 0;
		bool dramatic = false;
		BossScript.bossDeathDelegate = (iDramatic, iBossID, iWeaponID, iPart) => { deaths++; dramatic = iDramatic; };
		// Two hits of 150 each: the first kills the boss, and the second must not tell the
		// delegate again, so deaths stays at 1.
		boss.AttackBoss(150, 0, WoundID.NoWound, WeaponID.None, boss.head);
		boss.AttackBoss(150, 0, WoundID.NoWound, WeaponID.None, boss.head);
		BossScript.bossDeathDelegate = null;
		Assert.True(boss.IsBossDead());
		Assert.Equal(1, deaths);
		Assert.True(dramatic);
		Assert.Equal("Expression_Dead_3", SpriteName(((BodyPartHead)boss.head).expressionSprite));

		// Dead: moved to the spawn point, not respawned.
		boss.body.transform.position = new Vector3(3, 3, -0.5f);
		handler.RememberBossHP();
		handler.ResetBosses(false);
		Host.Frame();
		Assert.Same(boss, Boss);
		// x goes back from 3 to 0: the same dead boss was moved to the spawn point, not respawned.
		Assert.Equal(0f, boss.body.transform.position.x);

		// Stage reload: remembered dead, so the respawned boss is killed.
		handler.RemoveAllBosses();
		Host.Frame();
		handler.ResetBosses(false);
		Host.Frame();
		Assert.True(Boss.IsBossDead());

		handler.ReviveBoss();
		Assert.False(Boss.IsBossDead());
		Assert.Equal(100f, Boss.currentHP);
	}

	[Fact]
	public void HardTableHitHurtsOnlyFromTheBodyAndHopLands()
	{
		StartPlay();
		GameObject table = GameObject.Find("Table");
		// A relative velocity of (0, -9, 0) has speed squared 81, above 70, so the body loses 1
		// HP.
		Host.Collide(Boss.body.gameObject, table, new Vector3(0, -9, 0));
		Assert.Equal(99f, Boss.currentHP);
		Assert.Contains(Host.playedSounds, s => s.clipName.StartsWith("soundPunch"));

		// speed^2 = 64 is not above 70; a hand hits no harder.
		Host.Collide(Boss.body.gameObject, table, new Vector3(0, -8, 0));
		Host.Collide(Boss.leftHand.gameObject, table, new Vector3(0, -20, 0));
		Assert.Equal(99f, Boss.currentHP);

		Boss.isHopping = true;
		// A foot touching the bottom wall ends the hop, even at zero velocity.
		Host.Collide(Boss.leftFoot.gameObject, GameObject.Find("BottomWall"), Vector3.zero);
		Assert.False(Boss.isHopping);
	}

	[Fact]
	public void OutOfBoundsResetsTheBossOnlyForTheBody()
	{
		StartPlay();
		BossScript boss = Boss;
		boss.AttackBoss(10, 0, WoundID.NoWound, WeaponID.None, boss.body);
		// A hand far out of bounds: the boss is still the same after 0.5 s, since only the body
		// counts.
		boss.leftHand.transform.position = new Vector3(20, 0, -0.5f);
		Host.Run(0.5f);
		Assert.Same(boss, Boss);

		// With the body 20 below, the boss is replaced within 0.3 s; the new one keeps 90 HP (100
		// - 10) and spawns at y 0.
		boss.body.transform.position = new Vector3(0, -20, -0.5f);
		Host.Run(0.3f);
		Assert.True(boss == null);
		Assert.Equal(90f, Boss.currentHP);
		Assert.Equal(0f, Boss.body.transform.position.y);
	}

	[Fact]
	public void WoundsGrowToTheTopLevelAndLooksFollowTheHP()
	{
		StartPlay();
		BodyPart head = Boss.head;
		// Four cut hits on the head; the cut stops at level 2, with a single WoundScript.
		for (int i = 0; i < 4; i++) Boss.AttackBoss(1, 0, WoundID.Cut, WeaponID.None, head);
		Host.Frame();
		Assert.Equal(2, head.GetWoundLevelByType(WoundID.Cut));
		Assert.Single(head.GetComponentsInChildren<WoundScript>());
		Assert.Equal("Cut_2", SpriteName(head.GetWoundScriptByType(WoundID.Cut).GetComponent<tk2dSprite>()));
		head.RemoveAllWounds();
		Host.Frame();
		// -1 is what GetWoundLevelByType gives for a wound type the part no longer has.
		Assert.Equal(-1, head.GetWoundLevelByType(WoundID.Cut));

		// HP 96 -> 46: sequence 1 on the body, the head's hair and expression level.
		Boss.AttackBoss(50, 0, WoundID.NoWound, WeaponID.None, Boss.body);
		Assert.Equal("Body1", SpriteName(Boss.body.GetBodyPartSprite()));
		Assert.Equal("Hair1", SpriteName(((BodyPartHead)head).hairGO.GetComponent<tk2dSprite>()));
		// No "Body6": the nearest lower sequence.
		Boss.body.SetWoundSequence(6);
		Assert.Equal("Body3", SpriteName(Boss.body.GetBodyPartSprite()));
	}

	[Fact]
	public void WoundTimerRestartsAtTheTopAndRepeatExpressionIsRefused()
	{
		StartPlay();
		BodyPart body = Boss.body;
		// Three bruises build the level. At 1.5 s a fourth restarts the 2 s timer, so at 2.5 s the
		// level is still 2. Only at 3.7 s, 2.2 s after the last bruise, is it gone.
		for (int i = 0; i < 3; i++) body.ApplyWound(WoundID.Bruise, 2f);
		Host.Run(1.5f);
		body.ApplyWound(WoundID.Bruise, 2f);
		Host.Run(1f);
		Assert.Equal(2, body.GetWoundLevelByType(WoundID.Bruise));
		Host.Run(1.2f);
		Assert.Equal(-1, body.GetWoundLevelByType(WoundID.Bruise));

		BodyPartHead head = (BodyPartHead)Boss.head;
		Assert.True(head.SetExpression(BossExpression.Cry, 2));
		// A repeat of Cry is refused even at another level, so the sprite stays at level 2.
		Assert.False(head.SetExpression(BossExpression.Cry, 3));
		Assert.Equal("Expression_Cry_2", SpriteName(head.expressionSprite));
	}

	[Fact]
	public void FingerDragsTheBodyAndFlicksIt()
	{
		StartPlay();
		BodyPart body = Boss.body;
		DraggableObject drag = body.GetComponent<DraggableObject>();
		// Emitters and sounds that follow the drag.
		drag.animateEmmiters = drag.turnEmmiterOn = drag.animateAudio = drag.turnAudioOn = true;
		ParticleEmitter sweat = new GameObject("Sweat").AddComponent<ParticleEmitter>();
		drag.emmiters = new GameObject[] { sweat.gameObject };
		AudioRepeatScript scream = new GameObject("Scream").AddComponent<AudioRepeatScript>();
		scream.repeatSound = new AudioClip("Scream");
		drag.audioGameObjects = new GameObject[] { scream.gameObject };
		// A touch at the centre lands on the body and begins the drag.
		Touch(TouchPhase.Began);
		Assert.True(drag.isBeingDragged);
		Assert.True(sweat.emit && scream.IsPlaying());
		Assert.Equal("Expression_Scared_0", SpriteName(((BodyPartHead)Boss.head).expressionSprite));

		Touch(TouchPhase.Moved, 40, 0);
		// The drag runs through a spring joint on a separate object, connected to the body's
		// rigidbody.
		GameObject dragger = GameObject.Find("Rigidbody dragger");
		Assert.Same(body.rigidbody, dragger.GetComponent<SpringJoint>().connectedBody);
		// The dragger's x follows the finger at 40 px right of centre, checked to four places.
		Assert.Equal(Camera.main.ScreenToWorldPoint(new Vector3(Screen.width / 2f + 40, 0, 0)).x, dragger.transform.position.x, 4);

		// Within 0.5 s: each way capped at MAX_FORCE (100 px * 30 > 1000, -50 px * 30 < -1000).
		Touch(TouchPhase.Ended, 100, -50);
		Assert.False(drag.isBeingDragged);
		// Capped forces of 1000 and -1000 give a velocity ratio of -1, whatever the mass.
		Assert.Equal(-1f, body.rigidbody.velocity.x / body.rigidbody.velocity.y, 3);
		Assert.False(sweat.emit || scream.IsPlaying());

		// The collider is turned off at once and is back on within 0.15 s.
		body.DisableColliderShortly();
		Assert.False(body.collider.enabled);
		Host.Run(0.15f);
		Assert.True(body.collider.enabled);
	}

	[Fact]
	public void NoFlickAfterHalfASecondAndDragDroppedAfter300s()
	{
		StartPlay();
		Rigidbody body = Boss.body.rigidbody;
		DraggableObject drag = body.GetComponent<DraggableObject>();
		Touch(TouchPhase.Began);
		// Held for 0.6 s, past the 0.5 s window, so the release gives no flick and the velocity
		// stays zero.
		Host.Run(0.6f);
		Touch(TouchPhase.Ended, 100, 100);
		Assert.Equal(Vector3.zero, body.velocity);

		Touch(TouchPhase.Began);
		// After 299 s the drag still holds; 2 s more take it past 300 s, and it is dropped.
		Host.Run(299f, 1f);
		Assert.True(drag.isBeingDragged);
		Host.Run(2f, 1f);
		Assert.False(drag.isBeingDragged);
	}
}
