/*
 * Builds the whole start scene against a running server fixture and waits for login to fill GHID.
 * It then checks the loaded server vars, a device time offset under 2 s, a single login request,
 * and the spawned BossJoeTeacher at 100 HP.
 */
using UnityEngine;
using Xunit;

// The start, as the example builds it, against the game server's stand-in.
public class StartTests
{
	[Fact]
	public void StartLoadsTheServerAndSpawnsTheLastSelectedBoss()
	{
		Host.Reset();
		using(ServerFixture server = new ServerFixture())
		{
			Example.BuildStartScene();
			GameModel model = GameModel.instance;
			Assert.True(Host.RunUntil(() => model.playerInfo.GHID != string.Empty));

			Assert.True(model.serverHandler.isConnectedToGHServer);
			Assert.True(model.serverHandler.serverVarsLoaded);
			Assert.Equal("1.0", model.serverVars.latestVersion);
			Assert.Equal(100000, model.serverVars.coins6Amount);
			Assert.True(System.Math.Abs(model.playerInfo.deviceTimeOffset.TotalSeconds) < 2);
			Assert.Equal(1, server.Count("PlayerLogin.php"));
			Assert.Equal(BossID.BossJoeTeacher, PlayScene.instance.GetCurrentBoss().bossID);
			Assert.Equal(100f, PlayScene.instance.GetCurrentBoss().currentHP);
			Assert.Contains("@bossid:BossJoeTeacher", server.Log);
		}
	}
}
