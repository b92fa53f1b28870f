using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GHTool
{
	public static void PlaySound(AudioClip iClip, Vector3 iPosition, float iVolume) { }
	public static void PlaySound(AudioClip iClip, Vector3 iPosition) { }
	public static void PlaySound(AudioClip iClip, float iVolume) { }
	public static void PlaySound(AudioClip[] iClips, Vector3 iPosition) { }
	public static void PlaySound(Sound iSound) { }
	public static void PlaySound(Sound iSound, Vector3 iPosition, float iVolume) { }
	public static void FadeTo(GameObject iGO, float iAlpha, float iDuration) { }
	public static void ScaleTo(GameObject iGO, Vector3 iScale, float iDuration, float iDelay, EZAnimation.EASING_TYPE iEasing, object iStartCallback, object iEndCallback) { }
	public static void RotateTo(GameObject iGO, Vector3 iEulerAngles, float iDuration, float iDelay, EZAnimation.EASING_TYPE iEasing, object iStartCallback, object iEndCallback) { }
	public static void MoveTo(GameObject iGO, Vector3 iLocalPosition, float iDuration, float iDelay, EZAnimation.EASING_TYPE iEasing) { }
	public static void MoveBy(GameObject iGO, Vector3 iOffset, float iDuration) { }
	public static void StopAnimation(GameObject iGO) { }
	public static void ChangeSprite(GameObject iGO, string iSpriteName) { }
	public static void CreateAlertPanel(object iArg1, object iArg2, string iTitle, string iMessage) { }
	public static object GetEnum(Type iEnumType, string iName) { return default; }
	public static void Log(string iMessage) { }
}
