/*
 * Shared constants: enum counts fixed once when the class loads, tag strings compared against
 * GameObject.tag, UI tint colours and an off-screen parking position.
 */
using System;
using UnityEngine;

/// <summary>
/// Game-wide constants. The counts follow their enums.
/// </summary>
public class GHConst
{
	/// <summary>
	/// Each count follows Enum.GetValues, so adding an enum member changes it; SaveFile sizes its
	/// IAP arrays from IAP_ITEM_COUNT.
	/// </summary>
	public static readonly int WOUND_ID_COUNT = Enum.GetValues(typeof(WoundID)).Length;
	public static readonly int LANGUAGE_COUNT = Enum.GetValues(typeof(Language)).Length;
	public static readonly int IAP_ITEM_COUNT = Enum.GetValues(typeof(IAPItem)).Length;
	public static readonly int BOSS_ID_COUNT = Enum.GetValues(typeof(BossID)).Length;
	public const int LEVEL_TO_SHOW_FIRST_TIME_PURCHASE = 3;

	public const string TAG_BODY_PART = "BodyPart";
	public const string TAG_WALL = "Wall";

	public static readonly Color COLOR_REGULAR = new Color(1f, 1f, 1f, 1f);
	public static readonly Color COLOR_DISABLED = new Color(0.3f, 0.3f, 0.3f, 1f);
	public static readonly Color COLOR_HIDDEN = new Color(1f, 1f, 1f, 0f);

	public static readonly Vector3 POS_OFF_SCREEN = new Vector3(0f, -100f, 0f);
}
