/*
 * Adds nothing to ShardMakerWeaponScript; plates use its behaviour unchanged.
 */
using UnityEngine;

public class PlatesWeaponScript : ShardMakerWeaponScript {
}
