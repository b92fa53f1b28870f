/*
 * Holds server-tunable numbers with built-in defaults, overwritten from a parsed server response
 * by LoadServerVarsFromServer. Each key is fetched through ServerHandler.TryGettingResponseData
 * and passed to a TryParse helper that returns the held value when parsing fails, so a field is
 * simply reassigned to itself. latestVersion is replaced only by a non-empty string and the
 * promotion start time only by a parsable date read as UTC. Callers read the fields directly once
 * a load has run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Values the game server can tune. Each is read from the vars page's key of the same name; a
/// missing or unreadable key keeps the value held.
/// </summary>
public class ServerVars
{
	public float boosDefaultHP = 100f;
	// Minutes between server checks.
	public float serverVarsCheckWait = 10f;
	public string latestVersion = string.Empty;

	// IAP promotion; the percentages are fractions added to 1 (0.5 = +50%).
	public int iapPromotionMaxCount = 3;
	/// <summary>
	/// Stays DateTime.MinValue until the server sends a start time that parses.
	/// </summary>
	public DateTime iapPromotionStartTime = DateTime.MinValue;
	public float iapPromotionPercentage = 0.5f;
	public float firstTimeBonusPercentage = 1f;
	public float iapPromotionDurationInHours = 24f;

	// IAP rewards
	public int coins1Amount = 1000;
	public int coins2Amount = 2500;
	public int coins3Amount = 6000;
	public int coins4Amount = 13000;
	public int coins5Amount = 28000;
	public int coins6Amount = 75000;
	public int diamonds1Amount = 10;
	public int diamonds2Amount = 25;
	public int diamonds3Amount = 60;
	public int diamonds4Amount = 130;
	public int diamonds5Amount = 280;
	public int diamonds6Amount = 750;

	// IAP costs in USD
	public float defaultCoins1Cost = 0.99f;
	public float defaultCoins2Cost = 1.99f;
	public float defaultCoins3Cost = 4.99f;
	public float defaultCoins4Cost = 9.99f;
	public float defaultCoins5Cost = 19.99f;
	public float defaultCoins6Cost = 49.99f;
	public float defaultDiamonds1Cost = 0.99f;
	public float defaultDiamonds2Cost = 1.99f;
	public float defaultDiamonds3Cost = 4.99f;
	public float defaultDiamonds4Cost = 9.99f;
	public float defaultDiamonds5Cost = 19.99f;
	public float defaultDiamonds6Cost = 49.99f;

	/// <summary>
	/// Each field is read from the key of the same text in turn; a partial response updates only
	/// the keys it carries.
	/// </summary>
	public void LoadServerVarsFromServer(Hashtable iResponseData)
	{
		boosDefaultHP = GetFloat(iResponseData, "boosDefaultHP", boosDefaultHP);
		serverVarsCheckWait = GetFloat(iResponseData, "serverVarsCheckWait", serverVarsCheckWait);
		string version = ServerHandler.TryGettingResponseData(iResponseData, "latestVersion");
		// Only a non-empty string replaces the held version.
		if(version != string.Empty) latestVersion = version;

		iapPromotionMaxCount = GetInt(iResponseData, "iapPromotionMaxCount", iapPromotionMaxCount);
		DateTime startTime;
		// Invariant culture; a value with no zone is taken as UTC, and one with a zone is
		// converted, so 12:00 at +02:00 is stored as 10:00 UTC.
		if(DateTime.TryParse(ServerHandler.TryGettingResponseData(iResponseData, "iapPromotionStartTime"), CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal, out startTime))
		{
			iapPromotionStartTime = startTime;
		}
		iapPromotionPercentage = GetFloat(iResponseData, "iapPromotionPercentage", iapPromotionPercentage);
		firstTimeBonusPercentage = GetFloat(iResponseData, "firstTimeBonusPercentage", firstTimeBonusPercentage);
		iapPromotionDurationInHours = GetFloat(iResponseData, "iapPromotionDurationInHours", iapPromotionDurationInHours);

		coins1Amount = GetInt(iResponseData, "coins1Amount", coins1Amount);
		coins2Amount = GetInt(iResponseData, "coins2Amount", coins2Amount);
		coins3Amount = GetInt(iResponseData, "coins3Amount", coins3Amount);
		coins4Amount = GetInt(iResponseData, "coins4Amount", coins4Amount);
		coins5Amount = GetInt(iResponseData, "coins5Amount", coins5Amount);
		coins6Amount = GetInt(iResponseData, "coins6Amount", coins6Amount);
		diamonds1Amount = GetInt(iResponseData, "diamonds1Amount", diamonds1Amount);
		diamonds2Amount = GetInt(iResponseData, "diamonds2Amount", diamonds2Amount);
		diamonds3Amount = GetInt(iResponseData, "diamonds3Amount", diamonds3Amount);
		diamonds4Amount = GetInt(iResponseData, "diamonds4Amount", diamonds4Amount);
		diamonds5Amount = GetInt(iResponseData, "diamonds5Amount", diamonds5Amount);
		diamonds6Amount = GetInt(iResponseData, "diamonds6Amount", diamonds6Amount);

		defaultCoins1Cost = GetFloat(iResponseData, "defaultCoins1Cost", defaultCoins1Cost);
		defaultCoins2Cost = GetFloat(iResponseData, "defaultCoins2Cost", defaultCoins2Cost);
		defaultCoins3Cost = GetFloat(iResponseData, "defaultCoins3Cost", defaultCoins3Cost);
		defaultCoins4Cost = GetFloat(iResponseData, "defaultCoins4Cost", defaultCoins4Cost);
		defaultCoins5Cost = GetFloat(iResponseData, "defaultCoins5Cost", defaultCoins5Cost);
		defaultCoins6Cost = GetFloat(iResponseData, "defaultCoins6Cost", defaultCoins6Cost);
		defaultDiamonds1Cost = GetFloat(iResponseData, "defaultDiamonds1Cost", defaultDiamonds1Cost);
		defaultDiamonds2Cost = GetFloat(iResponseData, "defaultDiamonds2Cost", defaultDiamonds2Cost);
		defaultDiamonds3Cost = GetFloat(iResponseData, "defaultDiamonds3Cost", defaultDiamonds3Cost);
		defaultDiamonds4Cost = GetFloat(iResponseData, "defaultDiamonds4Cost", defaultDiamonds4Cost);
		defaultDiamonds5Cost = GetFloat(iResponseData, "defaultDiamonds5Cost", defaultDiamonds5Cost);
		defaultDiamonds6Cost = GetFloat(iResponseData, "defaultDiamonds6Cost", defaultDiamonds6Cost);
	}

	private static float GetFloat(Hashtable iResponseData, string iKey, float iDefault)
	{
		float value;
		// Parses with the current culture's number format; a null or unreadable string makes
		// TryParse fail and iDefault is returned.
		if(float.TryParse(ServerHandler.TryGettingResponseData(iResponseData, iKey), out value)) return value;
		return iDefault;
	}

	private static int GetInt(Hashtable iResponseData, string iKey, int iDefault)
	{
		int value;
		// Integer keys reject decimals: "3.0" fails int.TryParse and keeps iDefault.
		if(int.TryParse(ServerHandler.TryGettingResponseData(iResponseData, iKey), out value)) return value;
		return iDefault;
	}
}
