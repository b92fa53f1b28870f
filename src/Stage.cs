using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A stage of the play scene: which one it is and where bosses are spawned on it.
/// </summary>
public class Stage
{
	public StageID stageID;
	public Vector3 defaultSpawnPos;
}
