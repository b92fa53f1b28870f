using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BossScript : MonoBehaviour
{
	public delegate void BossDeathDelegate(bool iIsDramaticKill, BossID iBossID, WeaponID iWeaponID, BodyPart iBodyPart);
	public static BossScript.BossDeathDelegate bossDeathDelegate;
	public BossID bossID;
	public float currentHP;
	public bool isBossDrasticEffect;
	public bool isHopping;
	public BodyPart head;
	public BodyPart body;
	public BodyPart leftFoot;
	public BodyPart leftHand;
	public BodyPart rightFoot;
	public BodyPart rightHand;
	public GameObject bubblePrefab;
	public GameObject psDizzyPrefab;
	public GameObject psPukePrefab;
	public GameObject psSpawnPrefab;
	public GameObject psFatFoodExplodePrefab;
	public GameObject psExplodePrefab;
	public GameObject bossGutsPrefab;
	public GameObject psTearsPrefab;
	public GameObject bossZitPrefab;
	public GameObject bossBulletHolePrefab;
	public GameObject bossElectrifiedHeadPrefab;
	public GameObject bossElectrifiedBodyPrefab;
	public GameObject bossElectrifiedRightHandPrefab;
	public GameObject bossElectrifiedRightFootPrefab;
	public GameObject limbSeveredPS;
	public GameObject limbSeveredPSSmall;
	public GameObject limbSeveredPSLimb;
	public AudioClip fruitNinjaExplosion;
	public GameObject iceBlockPrefab;
	public void InitScriptWithHP(float iHP) { }
	public bool IsBossDead() { return default; }
	public void KillBoss() { }
	public void ReviveBoss() { }
	public void DestroyBoss() { }
	public void MakeBossKinematic(bool iIsKinematic) { }
	public void SetBeingDragged(bool iIsBeingDragged) { }
	public void HoppingLanded(BodyPart iBodyPart) { }
	public void AttackBoss(float iDamage, float iArg2, WoundID iWoundID, WeaponID iWeaponID, BodyPart iBodyPart) { }
	public void changeBossColourTowards(Color iColor, float iStep) { }
	public void PlayBossCryAction() { }
	public void SeverBossLimb(BodyPartType iBodyPartType) { }
	public void SeverBossLimb(BodyPartType iBodyPartType, Vector3 iVelocity, bool iArg3) { }
	public void AttachBossLimbs() { }
	public void AddCrownToBoss(float iCoinReward, float iDiamondReward) { }
}
