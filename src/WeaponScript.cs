using UnityEngine;
using System.Collections;

/// <summary>
/// Base of every weapon: its level, its hit on the boss, its explosion, and its clean-up through
/// DestroyWeapon so the manager that made it keeps count.
/// </summary>
public class WeaponScript : MonoBehaviour
{
	public delegate void DestroyWeaponDelegate();
	public DestroyWeaponDelegate destroyWeaponDelegate;

	// Set on the prefab; WeaponManagerHandler tracks live weapons by it and the boss is told it.
	public WeaponID weaponID;
	public float destroyTime;
	public int weaponLevelInInt;

	// Damage of one hit, by level, and the wound it leaves.
	public float[] damage = new float[]{1.0f, 2.0f};
	public WoundID woundID = WoundID.NoWound;

	public GameObject[] explosionPSOnBossPrefab = new GameObject[2];
	public float explosionForce;
	public float explosionTorque;
	public float explosionRadius;
	public float explosionUpwardMult;

	public AudioClip[] collideBossSounds;

	protected virtual void Start()
	{
	}

	protected virtual void Update()
	{
	}

	protected virtual void OnDestroy()
	{
	}

	public void InitWeaponScript(GameObject iTouchedGO, Vector3 iPosition, WeaponLevel iWeaponLevel)
	{
		weaponLevelInInt = (int)iWeaponLevel;
		transform.position = iPosition;
	}

	public void DestroyWeapon()
	{
		// Told once, so a weapon taken down twice in a frame is not counted twice.
		if(destroyWeaponDelegate != null)
		{
			destroyWeaponDelegate();
			destroyWeaponDelegate = null;
		}

		Destroy(gameObject);
	}

	public void DoExplosion(Vector3 iPosition)
	{
		DoExplosion(explosionPSOnBossPrefab[weaponLevelInInt], explosionForce, explosionTorque, explosionRadius, explosionUpwardMult, iPosition);
	}

	public void DoExplosion(GameObject iExplosionPrefab, float iForce, float iTorque, float iRadius, float iUpwardMult, Vector3 iPosition)
	{
		if(iExplosionPrefab != null)
		{
			Instantiate(iExplosionPrefab, iPosition, Quaternion.identity);
		}

		// Everything with a body within the radius is pushed away and spun about z.
		foreach(Collider hit in Physics.OverlapSphere(iPosition, iRadius))
		{
			Rigidbody body = hit.rigidbody;
			if(body != null && !body.isKinematic)
			{
				body.AddExplosionForce(iForce, iPosition, iRadius, iUpwardMult);
				body.AddTorque(new Vector3(0, 0, Random.Range(-iTorque, iTorque)));
			}
		}
	}

	public void SendBossDamage(Collider iCollider)
	{
		SendBossDamage(iCollider.gameObject.GetComponent<BodyPart>());
	}

	public void SendBossDamage(BodyPart iBodyPart)
	{
		if(iBodyPart != null && iBodyPart.bossScript != null)
		{
			iBodyPart.bossScript.AttackBoss(damage[weaponLevelInInt], 0.1f, woundID, weaponID, iBodyPart);
		}
	}
}
