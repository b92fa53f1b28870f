using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Rewards for coming back: a few diamonds once a day.
/// </summary>
public class AdsHandler : MonoBehaviour
{
	public const int DAILY_REWARD_DIAMONDS = 1;

	/// <summary>
	/// Judged by corrected time, so moving the device clock earns nothing.
	/// </summary>
	public void CheckDailyReward()
	{
		PlayerInfo playerInfo = GameModel.instance.playerInfo;
		DateTime today = GameModel.instance.GetCurrentDateTime().Date;
		if(today > playerInfo.lastDailyRewardDate)
		{
			playerInfo.lastDailyRewardDate = today;
			GameModel.instance.RewardPlayer(0f, DAILY_REWARD_DIAMONDS, IncomeType.DailyReward);
			print("Daily reward: " + DAILY_REWARD_DIAMONDS + " diamonds");
		}
	}
}
