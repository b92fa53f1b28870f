using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Localization
{
	public static string GetLocalizedString(int iStringID) { return default; }
}
