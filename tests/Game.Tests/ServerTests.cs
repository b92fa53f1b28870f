using System;
using System.Linq;
using System.Net.NetworkInformation;
using System.Reflection;
using UnityEngine;
using Xunit;

// ServerHandler as GameModel joins it, against the game server's stand-in.
public class ServerTests
{
	[Fact]
	public void ClockCheckSetsOffsetFixesInstallTimeOnceAndGivesDailyReward()
	{
		Host.Reset();
		using(ServerFixture server = new ServerFixture())
		{
			GameModel model = Scene.BuildGameModel();
			PlayerInfo player = model.playerInfo;
			// An install time far in the past makes the server's fix visible: afterwards it sits
			// within 2 seconds of GetCurrentDateTime.
			player.installedDateTime = new DateTime(2001, 1, 1);
			Assert.True(Host.RunUntil(() => model.serverHandler.isConnectedToGHServer));

			// The 2-second bounds cover the host time that runs between the clock answer and these
			// checks.
			Assert.True(Math.Abs(player.deviceTimeOffset.TotalSeconds) < 2);
			Assert.True(Math.Abs((DateTime.UtcNow - player.lastConnectToGHServerTime).TotalSeconds) < 2);
			Assert.False(player.needToUpdateInstalledDateTimeFromServer);
			Assert.True((model.GetCurrentDateTime() - player.installedDateTime).TotalSeconds < 2);
			Assert.Equal(AdsHandler.DAILY_REWARD_DIAMONDS, player.diamonds);
			Assert.Equal(AdsHandler.DAILY_REWARD_DIAMONDS, model.statsHandler.diamondsEarntType[(int)IncomeType.DailyReward]);

			// A later check fixes the install time no more, and gives no second reward that day.
			player.installedDateTime = new DateTime(2001, 1, 1);
			// Clearing the connect time gives the wait below a clear sign that the second check
			// has finished.
			player.lastConnectToGHServerTime = DateTime.MinValue;
			model.serverHandler.CheckConnectionToGHServer();
			Assert.True(Host.RunUntil(() => player.lastConnectToGHServerTime != DateTime.MinValue));
			Assert.Equal(new DateTime(2001, 1, 1), player.installedDateTime);
			// The diamond count is still one daily reward, so the second check on the same day
			// paid nothing.
			Assert.Equal(AdsHandler.DAILY_REWARD_DIAMONDS, player.diamonds);
		}
	}

	[Fact]
	public void ServerDownLeavesEverythingAsItWas()
	{
		Host.Reset();
		using(ServerFixture server = new ServerFixture(iIsRunning: false))
		{
			GameModel model = Scene.BuildGameModel();
			// The log text is matched exactly as the handler writes it.
			Assert.True(Host.RunUntil(() => server.Log.Contains("player not conencted to gh server!")));
			Assert.False(model.serverHandler.isConnectedToGHServer);

			// A clock page that answers with a ServerTime that can't be read sets no time either.
			System.IO.File.WriteAllText(Application.persistentDataPath + "/GetServerUTCTime.php", "{\"ServerTime\": \"soon\"}");
			// The property is set by reflection so that the next check reads the clock page
			// written just above.
			typeof(ServerHandler).GetProperty("baseGHServerURL").SetValue(model.serverHandler, "file://" + Application.persistentDataPath + "/");
			model.serverHandler.CheckConnectionToGHServer();
			// A page that answers still counts as connected; the asserts below show that it sets
			// no time, offset, install fix, reward or vars.
			Assert.True(Host.RunUntil(() => model.serverHandler.isConnectedToGHServer));
			Assert.Equal(DateTime.MinValue, model.playerInfo.lastConnectToGHServerTime);
			Assert.Equal(TimeSpan.Zero, model.playerInfo.deviceTimeOffset);
			Assert.True(model.playerInfo.needToUpdateInstalledDateTimeFromServer);
			Assert.Equal(0, model.playerInfo.diamonds);
			Assert.False(model.serverHandler.serverVarsLoaded);
		}
	}

	[Fact]
	public void ChecksRepeatEveryServerVarsCheckWaitMinutesButLoginRunsOnce()
	{
		Host.Reset();
		// On iPhone the request paths start with /KTB2/IOS/.
		Application.platform = RuntimePlatform.IPhonePlayer;
		using(ServerFixture server = new ServerFixture("{\"serverVarsCheckWait\": 60, \"needToDoPlayerLogin\": true}"))
		{
			GameModel model = Scene.BuildGameModel();
			// One check always fetches both the clock page and the vars page, so both counts move
			// together.
			Func<int, bool> checks = n => Host.RunUntil(() => server.Count("/KTB2/IOS/GetServerUTCTime.php") == n && server.Count("/KTB2/IOS/ServerVars/KTB2_Vars_1.0.php") == n, 10f, 0.001f);
			Assert.True(checks(1));
			// The first wait was set before the vars came (10 minutes), the next is the server's 60.
			Host.Run(550f, 10f);
			Assert.False(Host.RunUntil(() => server.Count("/KTB2/IOS/GetServerUTCTime.php") > 1, 0.5f, 0.001f));
			Host.Run(60f, 10f);
			Assert.True(checks(2));
			// The wait is now 3600 s. 3300 s is short of it; 400 s more (3700 s) passes it.
			Host.Run(3300f, 10f);
			Assert.False(Host.RunUntil(() => server.Count("/KTB2/IOS/GetServerUTCTime.php") > 2, 0.5f, 0.001f));
			Host.Run(400f, 10f);
			Assert.True(checks(3));
			Assert.True(Host.RunUntil(() => model.playerInfo.GHID != "", 10f, 0.001f));
			// Every vars page asks for login, yet login ran once over three checks.
			Assert.Equal(1, server.Count("/KTB2/IOS/PlayerLogin.php"));
		}
	}

	[Fact]
	public void VarsFillEveryFieldThenLoginAndPromotionCheckRun()
	{
		Host.Reset();
		// Test mode switches to KTB2_Vars_Test.php and PlayerLoginTest.php. The finally block
		// resets it, since it is static.
		GameModel.isTestMode = true;
		// Each int or float field gets its own value (index + 2), so a field read under another
		// field's key fails the match.
		FieldInfo[] numbers = typeof(ServerVars).GetFields().Where(f => f.FieldType == typeof(int) || f.FieldType == typeof(float)).ToArray();
		// The promotion start is written in UTC as "yyyy-MM-dd HH:mm:ss". That format drops
		// fractions of a second, hence the 5-second tolerance.
		string vars = "{\"needToDoPlayerLogin\": true, \"latestVersion\": \"9.9\", \"iapPromotionStartTime\": \""
			+ DateTime.UtcNow.AddHours(-1).ToString("yyyy-MM-dd HH:mm:ss") + "\"" + string.Concat(numbers.Select((f, i) => ", \"" + f.Name + "\": " + (i + 2))) + "}";
		try
		{
			using(ServerFixture server = new ServerFixture(vars))
			{
				GameModel model = Scene.BuildGameModel();
				int done = 0;
				model.serverHandler.doneLoadingServerVarsDelegate += () => done++;
				Assert.True(Host.RunUntil(() => model.playerInfo.GHID != ""));

				Assert.Equal(1, server.Count("/KTB2/Android/ServerVars/KTB2_Vars_Test.php"));
				Assert.Equal(1, server.Count("/KTB2/Android/PlayerLoginTest.php"));
				Assert.True(model.serverHandler.needToDoPlayerLogin);
				Assert.Equal(1, done);
				// Int and float fields are both compared as float.
				for(int i = 0; i < numbers.Length; i++) Assert.Equal(i + 2f, Convert.ToSingle(numbers[i].GetValue(model.serverVars)));
				Assert.Equal("9.9", model.serverVars.latestVersion);
				Assert.True(Math.Abs((DateTime.UtcNow.AddHours(-1) - model.serverVars.iapPromotionStartTime).TotalSeconds) < 5);
				// The promotion started an hour ago is running.
				Assert.True(model.iAPHandler.iapPromotionTimeLeft.TotalHours > 0);
			}
		}
		finally
		{
			GameModel.isTestMode = false;
		}
	}

	[Theory]
	[InlineData("", "No result returned. Don't do anything...(LoadServerVarsEnum)")]
	[InlineData("not json", "GH: error in parsing the www.text")]
	public void EmptyOrBrokenVarsPageChangesNothing(string iVars, string iMessage)
	{
		Host.Reset();
		using(ServerFixture server = new ServerFixture(iVars))
		{
			GameModel model = Scene.BuildGameModel();
			int done = 0;
			model.serverHandler.doneLoadingServerVarsDelegate += () => done++;
			Assert.True(Host.RunUntil(() => server.Log.Contains(iMessage)));
			ServerVars defaults = new ServerVars();
			// Every field must still equal a fresh ServerVars.
			Assert.All(typeof(ServerVars).GetFields(), f => Assert.Equal(f.GetValue(defaults), f.GetValue(model.serverVars)));
			Assert.False(model.serverHandler.serverVarsLoaded);
			Assert.False(model.serverHandler.needToDoPlayerLogin);
			Assert.Equal(0, done);
		}
	}

	[Fact]
	public void MissingOrUnreadableVarsKeepTheirValues()
	{
		Host.Reset();
		// coins1Amount is readable. boosDefaultHP and iapPromotionStartTime are not, and
		// coins2Amount is absent; those three keep their defaults.
		using(ServerFixture server = new ServerFixture("{\"coins1Amount\": 5, \"boosDefaultHP\": \"lots\", \"iapPromotionStartTime\": \"soon\"}"))
		{
			GameModel model = Scene.BuildGameModel();
			// Unreadable single fields do not stop the vars from counting as loaded.
			Assert.True(Host.RunUntil(() => model.serverHandler.serverVarsLoaded));
			ServerVars defaults = new ServerVars();
			Assert.Equal(5, model.serverVars.coins1Amount);
			Assert.Equal(defaults.coins2Amount, model.serverVars.coins2Amount);
			Assert.Equal(defaults.boosDefaultHP, model.serverVars.boosDefaultHP);
			Assert.Equal(defaults.iapPromotionStartTime, model.serverVars.iapPromotionStartTime);
			Assert.False(model.serverHandler.needToDoPlayerLogin);
		}
	}

	[Fact]
	public void LoginSendsPlayerAndStatsAndKeepsTheAnswer()
	{
		Host.Reset();
		SystemInfo.deviceUniqueIdentifier = "dev-7";
		using(ServerFixture server = new ServerFixture())
		{
			GameModel model = Scene.BuildGameModel();
			// The level is set before the purchase, and the purchase is then sent as IAP0_Level=7.
			model.playerInfo.level = 7;
			model.playerInfo.IncrementIAPBought(IAPItem.Diamonds2, 1.99f);
			model.statsHandler.LogIAPConvert(IAPConvertType.Bank, "shop");
			Assert.True(Host.RunUntil(() => model.playerInfo.GHID != ""));

			string login = server.Lines("/KTB2/Android/PlayerLogin.php").Single();
			foreach(string field in new string[] {"GHID=", "deviceID=dev-7", "deviceType=Android", "level=7", "IAP0=Diamonds2", "IAP0_Level=7", "totalIAPBought=1",
				"chestGameTemplatePlayCount_2=0", "iapConvertTypeAndNote_0=Bank:shop", "incomeCoin_Crown=0"})
			{
				// Each field must stand between spaces in the login line. A field ending in "=" is
				// matched as a prefix only, so its value goes unchecked.
				Assert.Contains(" " + field + (field.EndsWith("=") ? "" : " "), login + " ");
			}
			Assert.False(model.playerInfo.isHacker);
			Assert.True((model.GetCurrentDateTime() - model.playerInfo.lastStatsSubmissionTime).TotalSeconds < 2);
		}
	}

	[Theory]
	[InlineData(1, 0, true)]
	[InlineData(0, 1, false)]
	[InlineData(0, 2, true)]
	public void LoginRewardOfADiamondOrMoreThanACoinBecomesACrown(int iDiamonds, int iCoins, bool iIsCrown)
	{
		Host.Reset();
		using(ServerFixture server = new ServerFixture(null, "{\"DiamondRewardAmount\": " + iDiamonds + ", \"CoinRewardAmount\": " + iCoins + "}"))
		{
			GameModel model = Scene.BuildGameModel();
			Scene.BuildPlayScene();
			Assert.True(Host.RunUntil(() => model.playerInfo.GHID != ""));
			// One diamond, or two coins, counts as Crown income; a single coin alone does not.
			Assert.Equal(iIsCrown ? iDiamonds : 0, model.statsHandler.diamondsEarntType[(int)IncomeType.Crown]);
			Assert.Equal(iIsCrown ? iCoins : 0, model.statsHandler.coinsEarntType[(int)IncomeType.Crown]);
		}
	}

	[Fact]
	public void PlayerIDRatedVersionAndPushTokenArePosted()
	{
		Host.Reset();
		using(ServerFixture server = new ServerFixture())
		{
			GameModel model = Scene.BuildGameModel();
			ServerHandler handler = model.serverHandler;
			// The prompt shows only the first 8 of these 12 characters.
			model.playerInfo.SetGHID("ABCDEFGHIJKL");
			Host.Frame();
			handler.PromptGHID();
			handler.UpdatePlayerLastRatedVersion();
			handler.UpdatePlayerPushNotificationToken("token-1");
			Assert.Equal("token-1", model.playerInfo.pushNotificationToken);
			Assert.Contains("Player ID: ABCDEFGH\n", server.Log);
			Assert.True(Host.RunUntil(() => server.Count("LogCustomerService.php GHID=ABCDEFGHIJKL") == 1
				&& server.Count("UpdateLastRatedVersion.php GHID=ABCDEFGHIJKL appVersion=1.0") == 1
				&& server.Count("UpdateToken.php GHID=ABCDEFGHIJKL deviceToken=token-1") == 1));

			// A short ID is shown whole.
			model.playerInfo.SetGHID("ABC");
			handler.PromptGHID();
			Assert.Contains("Player ID: ABC\n", server.Log);
			// The count is 2 because the earlier post for ABCDEFGHIJKL also contains "GHID=ABC".
			Assert.True(Host.RunUntil(() => server.Count("LogCustomerService.php GHID=ABC") == 2));
		}
	}

	[Fact]
	public void WithAnEmptyServerURLNothingIsPostedButTheTokenIsKept()
	{
		Host.Reset();
		GameModel model = Scene.BuildGameModel();
		ServerHandler handler = model.serverHandler;
		// With an empty base URL, the token is still stored and no alert panel is shown.
		typeof(ServerHandler).GetProperty("baseGHServerURL").SetValue(handler, string.Empty);
		handler.PromptGHID();
		handler.UpdatePlayerLastRatedVersion();
		handler.UpdatePlayerPushNotificationToken("token-2");
		Assert.Equal("token-2", model.playerInfo.pushNotificationToken);
		Assert.Null(GameObject.Find("AlertPanel"));
	}

	[Fact]
	public void DeviceIDByPlatform()
	{
		Host.Reset();
		using(new ServerFixture(iIsRunning: false))
		{
			SystemInfo.deviceUniqueIdentifier = "dev-1";
			Assert.Equal("dev-1", Scene.BuildGameModel().playerInfo.deviceID);
			Host.Reset();
			SystemInfo.deviceUniqueIdentifier = "";
			// An empty identifier on Android falls back to "NULL_ANDROID_ID".
			Assert.Equal("NULL_ANDROID_ID", Scene.BuildGameModel().playerInfo.deviceID);

			// iPhone: en0's hardware address, taken only while there is none.
			Host.Reset();
			Application.platform = RuntimePlatform.IPhonePlayer;
			GameModel model = Scene.BuildGameModel();
			NetworkInterface en0 = NetworkInterface.GetAllNetworkInterfaces().FirstOrDefault(n => n.Name.ToLower() == "en0");
			// The expected ID comes from this host's own interfaces, and is "" when there is no
			// en0.
			Assert.Equal(en0 == null ? "" : en0.GetPhysicalAddress().ToString(), model.playerInfo.deviceID);
			model.playerInfo.SetDeviceID("kept");
			// SetDeviceID leaves an ID that is already set untouched.
			model.serverHandler.SetDeviceID();
			Assert.Equal("kept", model.playerInfo.deviceID);
		}
	}
}
