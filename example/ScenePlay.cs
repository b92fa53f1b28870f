// The host's part of the scene: Play objects and their blank placeholder prefabs, built in code.
using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class Scene
{
	// The levels of the placeholder sprites: wound sequences and expressions 0..3, wounds 0..2.
	private const int SEQUENCE_COUNT = 4;
	private const int WOUND_LEVEL_COUNT = 3;

	/// <summary>
	/// Registers the play prefabs, then builds the cameras, the table, the bottom wall and the play
	/// scene with its boss handler, touch controller and stage. PlayScene's Start (on the next frame)
	/// spawns the boss, so GameModel must be built first.
	/// </summary>
	public static PlayScene BuildPlayScene()
	{
		BuildPlayPrefabs();

		GameObject cameraGO = new GameObject("MainCamera");
		cameraGO.tag = "MainCamera";
		cameraGO.transform.position = new Vector3(0, 0, -10);
		Camera mainCamera = cameraGO.AddComponent<Camera>();
		mainCamera.orthographic = true;
		mainCamera.orthographicSize = 5;

		GameObject hudCameraGO = new GameObject("HUDCamera");
		hudCameraGO.transform.position = new Vector3(0, 0, -20);
		Camera hudCamera = hudCameraGO.AddComponent<Camera>();
		hudCamera.orthographic = true;
		hudCamera.orthographicSize = 5;

		// The table is what layer 12 means to the body parts; the bottom wall ends a hop.
		GameObject table = NewBox("Table", null, new Vector3(0, -3, -0.5f), new Vector3(20, 1, 2));
		table.layer = 12;
		GameObject bottomWall = NewBox("BottomWall", null, new Vector3(0, -5, -0.5f), new Vector3(20, 1, 2));
		bottomWall.tag = GHConst.TAG_WALL;

		GameObject playSceneGO = new GameObject("PlayScene");
		PlayScene playScene = playSceneGO.AddComponent<PlayScene>();
		playScene.mainCamera = mainCamera;
		playScene.HUDCamera = hudCamera;
		playScene.currentStage = new Stage();
		playScene.currentStage.stageID = StageID.Stage1;
		playScene.currentStage.defaultSpawnPos = Vector3.zero;
		playScene.playSceneController = playSceneGO.AddComponent<PlaySceneController>();

		BossHandler bossHandler = playSceneGO.AddComponent<BossHandler>();
		playScene.bossHandler = bossHandler;
		bossHandler.talkBubblePrefab = Host.NewPrefab("TalkBubble");
		bossHandler.psDizzyPrefab = Host.NewPrefab("PSDizzy");
		bossHandler.psPukePrefab = Host.NewPrefab("PSPuke");
		bossHandler.psSpawnPrefab = Host.NewPrefab("PSSpawn");
		bossHandler.psFatFoodExplodePrefab = Host.NewPrefab("PSFatFoodExplode");
		bossHandler.psExplodePrefab = Host.NewPrefab("PSExplode");
		bossHandler.bossGutsPrefab = Host.NewPrefab("BossGuts");
		bossHandler.psTearsPrefab = Host.NewPrefab("PSTears");
		bossHandler.bossZitPrefab = Host.NewPrefab("BossZit");
		bossHandler.bossBulletHolePrefab = Host.NewPrefab("BossBulletHole");
		bossHandler.bossElectrifiedHeadPrefab = Host.NewPrefab("BossElectrifiedHead");
		bossHandler.bossElectrifiedBodyPrefab = Host.NewPrefab("BossElectrifiedBody");
		bossHandler.bossElectrifiedRightHandPrefab = Host.NewPrefab("BossElectrifiedRightHand");
		bossHandler.bossElectrifiedRightFootPrefab = Host.NewPrefab("BossElectrifiedRightFoot");
		bossHandler.limbSeveredPS = Host.NewPrefab("LimbSeveredPS");
		bossHandler.limbSeveredPSSmall = Host.NewPrefab("LimbSeveredPSSmall");
		bossHandler.limbSeveredPSLimb = Host.NewPrefab("LimbSeveredPSLimb");
		bossHandler.fruitNinjaExplosion = NewClip("fruitNinjaExplosion");
		bossHandler.iceBlockPrefab = Host.NewPrefab("IceBlock");
		return playScene;
	}

	/// <summary>
	/// Registers the bosses "Boss/<BossID>", the wounds "Wounds/Wound_<part>" and a clip
	/// "Sounds/<Sound>" for every Sound.
	/// </summary>
	public static void BuildPlayPrefabs()
	{
		foreach (BossID bossID in new BossID[] { BossID.BossJoeTeacher, BossID.BossJack, BossID.BossCustom })
		{
			Resources.Register("Boss/" + bossID, NewBossPrefab(bossID));
		}

		foreach (BodyPartType partType in Enum.GetValues(typeof(BodyPartType)))
		{
			GameObject wound = Host.NewPrefab("Wound_" + partType);
			wound.AddComponent<WoundScript>();
			List<string> woundNames = new List<string>();
			foreach (WoundID woundID in Enum.GetValues(typeof(WoundID)))
			{
				for (int i = 0; i < WOUND_LEVEL_COUNT; i++) woundNames.Add(woundID + "_" + i);
			}
			AddSprite(wound, woundNames);
			Resources.Register("Wounds/Wound_" + partType, wound);
		}

		foreach (Sound sound in Enum.GetValues(typeof(Sound)))
		{
			Resources.Register("Sounds/" + sound, NewClip(sound.ToString()));
		}
	}

	// A boss: BossScript on the root, six parts named as the weapons look for them ("head",
	// "body"), each limb hinged to the body.
	private static GameObject NewBossPrefab(BossID iBossID)
	{
		GameObject bossGO = Host.NewPrefab(iBossID.ToString());
		bossGO.AddComponent<BossScript>().bossID = iBossID;

		GameObject body = NewPart(bossGO, "body", BodyPartType.Body, new Vector3(0, 0, 0));
		NewPart(bossGO, "head", BodyPartType.Head, new Vector3(0, 1.2f, 0));
		NewPart(bossGO, "leftHand", BodyPartType.LeftHand, new Vector3(-0.9f, 0.2f, 0));
		NewPart(bossGO, "rightHand", BodyPartType.RightHand, new Vector3(0.9f, 0.2f, 0));
		NewPart(bossGO, "leftFoot", BodyPartType.LeftFoot, new Vector3(-0.4f, -1.2f, 0));
		NewPart(bossGO, "rightFoot", BodyPartType.RightFoot, new Vector3(0.4f, -1.2f, 0));
		foreach (BodyPart part in bossGO.GetComponentsInChildren<BodyPart>())
		{
			if (part.bodyPartType != BodyPartType.Body)
			{
				part.gameObject.AddComponent<HingeJoint>().connectedBody = body.rigidbody;
			}
		}
		return bossGO;
	}

	private static GameObject NewPart(GameObject iBossGO, string iName, BodyPartType iType, Vector3 iLocalPos)
	{
		GameObject partGO = NewBox(iName, iBossGO, iLocalPos, new Vector3(1, 1, 2));
		partGO.tag = GHConst.TAG_BODY_PART;
		partGO.AddComponent<Rigidbody>().mass = 1;
		partGO.AddComponent<DraggableObject>().canFlick = true;

		List<string> names = new List<string>();
		if (iType == BodyPartType.Head)
		{
			// The head's own sprite shows the expressions; hair and accessory follow the wounds.
			foreach (BossExpression expression in Enum.GetValues(typeof(BossExpression)))
			{
				for (int i = 0; i < SEQUENCE_COUNT; i++) names.Add("Expression_" + expression + "_" + i);
			}
			BodyPartHead head = partGO.AddComponent<BodyPartHead>();
			head.bodyPartType = iType;
			head.expressionSprite = AddSprite(partGO, names);
			head.hairGO = NewChild("hair", partGO, "Hair");
			head.faceAccessoryGO = NewChild("faceAccessory", partGO, "HeadAccessory");
		}
		else
		{
			for (int i = 0; i < SEQUENCE_COUNT; i++) names.Add(iType.ToString() + i);
			partGO.AddComponent<BodyPart>().bodyPartType = iType;
			AddSprite(partGO, names);
		}
		return partGO;
	}

	private static GameObject NewChild(string iName, GameObject iParent, string iSpritePrefix)
	{
		GameObject childGO = new GameObject(iName);
		childGO.transform.parent = iParent.transform;
		childGO.transform.localPosition = Vector3.zero;
		List<string> names = new List<string>();
		for (int i = 0; i < SEQUENCE_COUNT; i++) names.Add(iSpritePrefix + i);
		AddSprite(childGO, names);
		return childGO;
	}

	private static GameObject NewBox(string iName, GameObject iParent, Vector3 iLocalPos, Vector3 iSize)
	{
		GameObject boxGO = new GameObject(iName);
		if (iParent != null) boxGO.transform.parent = iParent.transform;
		boxGO.transform.localPosition = iLocalPos;
		boxGO.AddComponent<BoxCollider>().size = iSize;
		return boxGO;
	}

	// Sprite id 0 reads as "no such sprite", so the collection starts with a blank name.
	private static tk2dSprite AddSprite(GameObject iGO, List<string> iNames)
	{
		tk2dSprite sprite = iGO.AddComponent<tk2dSprite>();
		sprite.spriteNames.Add("");
		sprite.spriteNames.AddRange(iNames);
		return sprite;
	}

	private static AudioClip NewClip(string iName)
	{
		AudioClip clip = new AudioClip();
		clip.name = iName;
		return clip;
	}
}
