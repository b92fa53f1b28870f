using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The play scene: holds the boss handler, the touch controller, the cameras and the current stage,
/// and spawns the player's last selected boss at start.
/// </summary>
public class PlayScene : MonoBehaviour
{
	public static PlayScene instance;

	public BossHandler bossHandler;
	public PlaySceneController playSceneController;
	public Camera mainCamera;
	public Camera HUDCamera;
	public Stage currentStage;

	void Awake()
	{
		instance = this;
	}

	void Start()
	{
		// With no current boss this spawns PlayerInfo.lastSelectedBoss at the stage's spawn point.
		bossHandler.ResetBosses(false);
	}

	public BossScript GetBoss()
	{
		return bossHandler.GetBoss();
	}

	public BossScript GetCurrentBoss()
	{
		return bossHandler.GetCurrentBoss();
	}

	public void ResetBossFromBeingTooFar()
	{
		bossHandler.RememberBossHP();
		bossHandler.ResetBosses(false);
	}

	/// <summary>
	/// A stage is loading until one is set.
	/// </summary>
	public bool IsStageLoading()
	{
		return currentStage == null;
	}

	public Stage GetCurrentStage()
	{
		return currentStage;
	}

	public void swapDraggableObject(DraggableObject iOld, DraggableObject iNew)
	{
		playSceneController.SwapDraggableObject(iOld, iNew);
	}

	/// <summary>
	/// Instantiates iPrefab into the play scene.
	/// </summary>
	public void InstantiateManagedGO(GameObject iPrefab, Vector3 iPosition, Quaternion iRotation)
	{
		Instantiate(iPrefab, iPosition, iRotation);
	}
}
