using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayScene
{
	public static PlayScene instance;
	public Camera mainCamera;
	public Camera HUDCamera;
	public BossScript GetBoss() { return default; }
	public BossScript GetCurrentBoss() { return default; }
	public void ResetBossFromBeingTooFar() { }
	public bool IsStageLoading() { return default; }
	public Stage GetCurrentStage() { return default; }
	public void swapDraggableObject(DraggableObject iOld, DraggableObject iNew) { }
	public void InstantiateManagedGO(GameObject iPrefab, Vector3 iPosition, Quaternion iRotation) { }
}
