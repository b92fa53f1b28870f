// The host's part of the scene: Weapons objects and their blank placeholder prefabs, built in code.
using UnityEngine;

public static partial class Scene
{
	/// <summary>The pitchfork's manager (the current one), with its three prefabs: 2 pitchforks at level 0, 3 at level 1.</summary>
	public static PitchforkWeaponManager BuildPitchforkManager()
	{
		PitchforkWeaponManager manager = new GameObject("PitchforkWeaponManager").AddComponent<PitchforkWeaponManager>();
		manager.weaponPrefab = BuildPitchforkPrefab("Pitchfork");
		manager.pitchfork2Prefab = BuildPitchforkPrefab("Pitchfork2");
		manager.pitchfork3Prefab = BuildPitchforkPrefab("Pitchfork3");
		manager.weaponID = WeaponID.Pitchfork;
		manager.maximumCount = new int[]{2, 3};
		manager.tapToAutoAim = true;
		return manager;
	}

	/// <summary>A manager (the current one) that makes one weapon at a time from iWeaponPrefab.</summary>
	public static WeaponManager BuildWeaponManager(GameObject iWeaponPrefab)
	{
		WeaponManager manager = new GameObject("WeaponManager").AddComponent<WeaponManager>();
		manager.weaponPrefab = iWeaponPrefab;
		manager.weaponID = iWeaponPrefab.GetComponent<WeaponScript>().weaponID;
		return manager;
	}

	public static GameObject BuildPitchforkPrefab(string iName)
	{
		PitchforkWeaponScript pitchfork = NewWeaponPrefab<PitchforkWeaponScript>(iName, WeaponID.Pitchfork);
		pitchfork.woundID = WoundID.Cut;
		pitchfork.tip = NewWeaponChild(pitchfork.gameObject, "tip");
		pitchfork.bloodStringName = "PitchforkBlood";

		pitchfork.bloodPrefab = Host.NewPrefab("Blood");
		AddWeaponSprite(pitchfork.bloodPrefab, "PitchforkBlood1", "PitchforkBlood2", "PitchforkBlood3");
		pitchfork.bloodPrefab.AddComponent<AutoDestroyObject>().destroyTime = 10f;

		pitchfork.fakePitchforkPrefab = Host.NewPrefab("FakePitchfork");
		AddWeaponSprite(pitchfork.fakePitchforkPrefab, "Pitchfork");
		pitchfork.fakePitchforkPrefab.AddComponent<Rigidbody>().isKinematic = true;
		// As deep as a body part, so, stuck in one, it stands level with its front and a finger takes it.
		pitchfork.fakePitchforkPrefab.AddComponent<BoxCollider>().size = new Vector3(1, 1, 2);
		pitchfork.fakePitchforkPrefab.AddComponent<DraggableObject>();
		return pitchfork.gameObject;
	}

	public static GameObject BuildPlankPrefab()
	{
		PlankWeaponScript plank = NewWeaponPrefab<PlankWeaponScript>("Plank", WeaponID.Plank);
		NewWeaponChild(plank.gameObject, "spike").AddComponent<BoxCollider>();
		plank.hitSound = new AudioClip("PlankHit");
		return plank.gameObject;
	}

	public static GameObject BuildPipePrefab()
	{
		PipeWeaponScript pipe = NewWeaponPrefab<PipeWeaponScript>("Pipe", WeaponID.Pipe);
		pipe.woundID = WoundID.Bruise;
		NewWeaponChild(pipe.gameObject, "WaterPS").AddComponent<ParticleSystem>().enableEmission = false;
		pipe.crankOff = NewWeaponChild(pipe.gameObject, "crankOff");
		AddWeaponSprite(pipe.crankOff, "CrankOff");
		pipe.crankOn = NewWeaponChild(pipe.gameObject, "crankOn");
		AddWeaponSprite(pipe.crankOn, "CrankOn");
		pipe.gameObject.AddComponent<AudioRepeatScript>().repeatSound = new AudioClip("Water");
		return pipe.gameObject;
	}

	public static GameObject BuildPepperSprayPrefab()
	{
		PepperSprayWeaponScript spray = NewWeaponPrefab<PepperSprayWeaponScript>("PepperSpray", WeaponID.PepperSpray);
		spray.sprayPS = NewWeaponChild(spray.gameObject, "SprayPS").AddComponent<ParticleSystem>();
		spray.sprayPS.enableEmission = false;
		spray.button = NewWeaponChild(spray.gameObject, "button");
		spray.spraySound = new AudioClip("Spray");
		spray.collider.isTrigger = true;
		spray.rigidbody.isKinematic = true;
		spray.explosionForce = 5f;
		return spray.gameObject;
	}

	public static GameObject BuildPassThroughPrefab()
	{
		PassThroughWeaponScript weapon = NewWeaponPrefab<PassThroughWeaponScript>("PassThrough", WeaponID.PassThrough);
		weapon.collider.isTrigger = true;
		return weapon.gameObject;
	}

	public static GameObject BuildPlatesPrefab()
	{
		return NewWeaponPrefab<PlatesWeaponScript>("Plates", WeaponID.Plates).gameObject;
	}

	// A weapon prefab: sprite, body, box collider, the script, a hit effect per level and a hit
	// sound; a melee weapon also has a drag handle (a slash weapon is led by the touch instead).
	private static T NewWeaponPrefab<T>(string iName, WeaponID iWeaponID) where T : WeaponScript
	{
		GameObject go = Host.NewPrefab(iName);
		AddWeaponSprite(go, iName);
		go.AddComponent<Rigidbody>().mass = 1f;
		go.AddComponent<BoxCollider>();

		T weapon = go.AddComponent<T>();
		weapon.weaponID = iWeaponID;
		weapon.explosionPSOnBossPrefab = new GameObject[]{Host.NewPrefab("PS_" + iName + "Hit"), Host.NewPrefab("PS_" + iName + "Hit2")};
		weapon.explosionRadius = 1f;
		weapon.explosionForce = 100f;
		weapon.explosionTorque = 10f;
		weapon.explosionUpwardMult = 0.5f;
		weapon.collideBossSounds = new AudioClip[]{new AudioClip(iName + "HitBoss")};

		MeleeWeaponScript melee = weapon as MeleeWeaponScript;
		if(melee != null)
		{
			go.AddComponent<DraggableObject>();
			melee.explosionPSOnWallPrefab = new GameObject[]{Host.NewPrefab("PS_" + iName + "Wall"), Host.NewPrefab("PS_" + iName + "Wall2")};
			melee.collideWallSounds = new AudioClip[]{new AudioClip(iName + "HitWall")};
		}
		return weapon;
	}

	private static GameObject NewWeaponChild(GameObject iParent, string iName)
	{
		GameObject child = Host.NewPrefab(iName);
		child.transform.parent = iParent.transform;
		child.transform.localPosition = Vector3.zero;
		return child;
	}

	// Sprite id 0 reads as "no such sprite", so a blank name comes first.
	private static void AddWeaponSprite(GameObject iGO, params string[] iSpriteNames)
	{
		tk2dSprite sprite = iGO.AddComponent<tk2dSprite>();
		sprite.spriteNames.Add("");
		sprite.spriteNames.AddRange(iSpriteNames);
		sprite.spriteId = 1;
	}
}
