using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ChestGame
{
	public const int TEMPLATE_COUNT = 0;
	public const int CONTINUE_COUNT = 0;
}
