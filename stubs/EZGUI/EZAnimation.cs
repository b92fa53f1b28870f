using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EZAnimation
{
	public enum EASING_TYPE { QuadraticIn, Spring }
}
