using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MiniJSON
{
	public static object jsonDecode(string json) { return default; }
}
