using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The boss on each boss prefab: its HP, its six body parts, and what hits, drags and effects do
/// to it.
/// </summary>
public class BossScript : MonoBehaviour
{
	public delegate void BossDeathDelegate(bool iIsDramaticKill, BossID iBossID, WeaponID iWeaponID, BodyPart iBodyPart);
	public static BossDeathDelegate bossDeathDelegate;

	// A killing blow of at least this much damage is a dramatic kill.
	private const float DRAMATIC_KILL_DAMAGE = 10f;
	// The most beaten-up look; parts without that sprite fall back to a lower one.
	private const int MAX_WOUND_SEQUENCE = 3;
	// How long the tears of one cry run, in seconds.
	private const float TEARS_TIME = 3f;

	public BossID bossID;
	public float currentHP;
	private float maxHP;
	private bool isDead;
	private int draggedPartCount;
	private int woundSequence;

	public bool isBossDrasticEffect;
	public bool isHopping;

	public BodyPart head;
	public BodyPart body;
	public BodyPart leftFoot;
	public BodyPart leftHand;
	public BodyPart rightFoot;
	public BodyPart rightHand;

	// Handed over by BossHandler after spawning.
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

	private GameObject tearsGO;

	void Awake()
	{
		// Parts not set on the prefab are found among the children by their type.
		foreach (BodyPart part in GetComponentsInChildren<BodyPart>())
		{
			if (part.bodyPartType == BodyPartType.Head && head == null) head = part;
			if (part.bodyPartType == BodyPartType.Body && body == null) body = part;
			if (part.bodyPartType == BodyPartType.LeftHand && leftHand == null) leftHand = part;
			if (part.bodyPartType == BodyPartType.RightHand && rightHand == null) rightHand = part;
			if (part.bodyPartType == BodyPartType.LeftFoot && leftFoot == null) leftFoot = part;
			if (part.bodyPartType == BodyPartType.RightFoot && rightFoot == null) rightFoot = part;
		}
		foreach (BodyPart part in GetParts())
		{
			part.bossScript = this;
		}
	}

	private BodyPart[] GetParts()
	{
		return new BodyPart[] { head, body, leftHand, rightHand, leftFoot, rightFoot };
	}

	private BodyPart[] GetLimbs()
	{
		return new BodyPart[] { head, leftHand, rightHand, leftFoot, rightFoot };
	}

	public void InitScriptWithHP(float iHP)
	{
		maxHP = GameModel.instance.serverVars.boosDefaultHP;
		currentHP = iHP;
		isDead = false;
		UpdateWoundSequence();
	}

	public bool IsBossDead()
	{
		return isDead;
	}

	/// <summary>
	/// Dies at once without telling bossDeathDelegate (AttackBoss tells it for a real kill).
	/// </summary>
	public void KillBoss()
	{
		isDead = true;
		currentHP = 0;
		UpdateWoundSequence();
		SetHeadExpression(BossExpression.Dead);
	}

	public void ReviveBoss()
	{
		isDead = false;
		currentHP = maxHP;
		foreach (BodyPart part in GetParts())
		{
			part.RemoveAllWounds();
			part.GetBodyPartSprite().color = Color.white;
		}
		UpdateWoundSequence();
		SetHeadExpression(BossExpression.Normal);
	}

	public void DestroyBoss()
	{
		Destroy(gameObject);
	}

	public void MakeBossKinematic(bool iIsKinematic)
	{
		foreach (BodyPart part in GetParts())
		{
			part.rigidbody.isKinematic = iIsKinematic;
		}
	}

	public void SetBeingDragged(bool iIsBeingDragged)
	{
		draggedPartCount += iIsBeingDragged ? 1 : -1;
		if (isDead)
			return;
		if (iIsBeingDragged && draggedPartCount == 1)
			SetHeadExpression(BossExpression.Scared);
		else if (draggedPartCount == 0)
			SetHeadExpression(BossExpression.Normal);
	}

	public void HoppingLanded(BodyPart iBodyPart)
	{
		isHopping = false;
	}

	/// <summary>
	/// Takes iDamage off the HP and wounds the part hit. iArg2 is passed by the callers but its
	/// meaning is not known; it is not used.
	/// </summary>
	public void AttackBoss(float iDamage, float iArg2, WoundID iWoundID, WeaponID iWeaponID, BodyPart iBodyPart)
	{
		if (isDead)
			return;

		currentHP -= iDamage;
		if (iWoundID != WoundID.NoWound && iBodyPart != null)
		{
			iBodyPart.ApplyWound(iWoundID);
		}

		if (currentHP <= 0)
		{
			KillBoss();
			if (bossDeathDelegate != null)
			{
				bossDeathDelegate(iDamage >= DRAMATIC_KILL_DAMAGE, bossID, iWeaponID, iBodyPart);
			}
		}
		else
		{
			UpdateWoundSequence();
			SetHeadExpression(BossExpression.Hurt);
		}
	}

	// The parts look more beaten up as the HP goes down.
	private void UpdateWoundSequence()
	{
		woundSequence = 0;
		if (maxHP > 0)
		{
			woundSequence = (int)((1f - currentHP / maxHP) * MAX_WOUND_SEQUENCE);
		}
		woundSequence = Math.Max(0, Math.Min(MAX_WOUND_SEQUENCE, woundSequence));
		foreach (BodyPart part in GetParts())
		{
			part.SetWoundSequence(woundSequence);
		}
	}

	// The expression's level is how beaten up the boss looks.
	private void SetHeadExpression(BossExpression iExpression)
	{
		BodyPartHead headPart = head as BodyPartHead;
		if (headPart != null && headPart.expressionSprite != null)
		{
			headPart.SetExpression(iExpression, woundSequence);
		}
	}

	public void changeBossColourTowards(Color iColor, float iStep)
	{
		foreach (BodyPart part in GetParts())
		{
			tk2dSprite sprite = part.GetBodyPartSprite();
			Color color = sprite.color;
			color.r += Math.Max(-iStep, Math.Min(iStep, iColor.r - color.r));
			color.g += Math.Max(-iStep, Math.Min(iStep, iColor.g - color.g));
			color.b += Math.Max(-iStep, Math.Min(iStep, iColor.b - color.b));
			sprite.color = color;
		}
	}

	/// <summary>
	/// Tears run from the head for a while; a boss already crying is not given more.
	/// </summary>
	public void PlayBossCryAction()
	{
		if (tearsGO == null && psTearsPrefab != null)
		{
			tearsGO = Instantiate(psTearsPrefab, head.transform.position, Quaternion.identity) as GameObject;
			tearsGO.transform.parent = head.transform;
			Destroy(tearsGO, TEARS_TIME);
		}
		SetHeadExpression(BossExpression.Cry);
	}

	public void SeverBossLimb(BodyPartType iBodyPartType)
	{
		SeverBossLimb(iBodyPartType, Vector3.zero, false);
	}

	/// <summary>
	/// Lets the limb's joint go of the body and sends the limb off with iVelocity. iArg3 is passed
	/// by the callers but its meaning is not known; it is not used.
	/// </summary>
	public void SeverBossLimb(BodyPartType iBodyPartType, Vector3 iVelocity, bool iArg3)
	{
		foreach (BodyPart limb in GetLimbs())
		{
			if (limb.bodyPartType != iBodyPartType)
				continue;

			HingeJoint joint = limb.gameObject.GetComponent<HingeJoint>();
			if (joint == null || joint.connectedBody == null)
				continue;

			joint.connectedBody = null;
			limb.rigidbody.velocity = iVelocity;
			if (limbSeveredPS != null)
			{
				Instantiate(limbSeveredPS, limb.transform.position, Quaternion.identity);
			}
		}
	}

	/// <summary>
	/// Joins every severed limb to the body again, put back where it sat at the start.
	/// </summary>
	public void AttachBossLimbs()
	{
		foreach (BodyPart limb in GetLimbs())
		{
			HingeJoint joint = limb.gameObject.GetComponent<HingeJoint>();
			if (joint == null || joint.connectedBody != null)
				continue;

			limb.transform.position = body.transform.position + (limb.originalPosition - body.originalPosition);
			limb.transform.rotation = body.transform.rotation;
			limb.rigidbody.velocity = Vector3.zero;
			joint.connectedBody = body.rigidbody;
		}
	}

	/// <summary>
	/// A reward from the server: the crown's coins and diamonds go to the player.
	/// </summary>
	public void AddCrownToBoss(float iCoinReward, float iDiamondReward)
	{
		GameModel.instance.RewardPlayer(iCoinReward, iDiamondReward, IncomeType.Crown);
	}
}
