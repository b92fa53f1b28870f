using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlaySceneController
{
	public const int maxFingers = 4;
}
