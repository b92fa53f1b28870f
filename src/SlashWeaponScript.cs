using UnityEngine;
using System.Collections;

/// <summary>
/// A weapon that slashes while a touch drags it; its manager hands it each drag step.
/// </summary>
public class SlashWeaponScript : WeaponScript
{
	// Set by the manager while a touch drags the weapon.
	public bool isSlashing;
	protected float explosionCoolDownTimer;
	public float explosionCoolDown = 0.2f;
	public bool canOnlySlashBoss = true;

	// Grip point from the finger.
	public Vector2 dragOffset;

	protected override void Update()
	{
		base.Update();

		if(explosionCoolDownTimer > 0.0f)
		{
			explosionCoolDownTimer -= Time.deltaTime;
		}
	}

	public virtual void DoSlash(GameObject iTouchedGO, Vector3 iBeganPos, Vector3 iEndedPos)
	{
		transform.position = iEndedPos + (Vector3)dragOffset;
	}

	protected virtual void OnTriggerEnter(Collider iCollider)
	{
	}
}
