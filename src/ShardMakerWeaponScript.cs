using UnityEngine;

/// <summary>
/// Base of the weapons that break into shards; it adds nothing to WeaponScript.
/// </summary>
public class ShardMakerWeaponScript : WeaponScript
{
}
