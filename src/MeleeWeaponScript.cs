using UnityEngine;
using System.Collections;

/// <summary>
/// A weapon that hits by touching: a hit on the boss at speed damages it, explodes and sounds, then
/// waits out a cool-down; a hit on a wall at speed explodes.
/// </summary>
public class MeleeWeaponScript : WeaponScript
{
	protected Transform theTransform;
	protected DraggableObject dragScript;

	protected bool hasCollidedBoss;
	public float hitCoolDownTime = 0.5f;

	// Squared speeds a hit needs to count.
	public float hitBossVelocitySquare = 4.0f;
	public float hitWallVelocitySquare = 4.0f;

	public GameObject[] explosionPSOnWallPrefab = new GameObject[2];
	public AudioClip[] collideWallSounds;

	protected override void Start()
	{
		base.Start();

		theTransform = transform;
		dragScript = gameObject.GetComponent<DraggableObject>();
	}

	protected virtual void OnCollisionEnter(Collision iCollision)
	{
		float tempVelocity = rigidbody.velocity.sqrMagnitude;

		if(!hasCollidedBoss && iCollision.gameObject.tag == GHConst.TAG_BODY_PART && tempVelocity >= hitBossVelocitySquare)
		{
			SendBossMeleeDamage(iCollision, dragScript != null && dragScript.isBeingDragged);

			hasCollidedBoss = true;
			StartCoroutine(RunHitCoolDownTimer());

			DoExplosion(GetExplosionPrefabOnBoss(), explosionForce, explosionTorque, explosionRadius, explosionUpwardMult, iCollision.transform.position);
			GHTool.PlaySound(collideBossSounds, theTransform.position);
		}
		else if(iCollision.gameObject.tag == GHConst.TAG_WALL)
		{
			if(tempVelocity >= hitWallVelocitySquare)
			{
				DoExplosion(explosionPSOnWallPrefab[weaponLevelInInt], explosionForce, explosionTorque, explosionRadius, explosionUpwardMult, theTransform.position);
			}
			GHTool.PlaySound(collideWallSounds, theTransform.position);
		}
	}

	protected IEnumerator RunHitCoolDownTimer()
	{
		yield return new WaitForSeconds(hitCoolDownTime);
		hasCollidedBoss = false;
	}

	// Held or thrown, a hit deals the weapon's damage to the part it struck.
	protected void SendBossMeleeDamage(Collision iCollision, bool iIsBeingDragged)
	{
		SendBossDamage(iCollision.gameObject.GetComponent<BodyPart>());
	}

	protected GameObject GetExplosionPrefabOnBoss()
	{
		return explosionPSOnBossPrefab[weaponLevelInInt];
	}
}
