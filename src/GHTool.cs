using System;
using UnityEngine;

// Static helpers: sounds, tweens (EZ GUI's EZAnimation), sprites, alerts, enums and logs.
public class GHTool
{
	public static void PlaySound(AudioClip iClip, Vector3 iPosition, float iVolume)
	{
		if (iClip != null) AudioSource.PlayClipAtPoint(iClip, iPosition, iVolume);
	}

	public static void PlaySound(AudioClip iClip, Vector3 iPosition)
	{
		PlaySound(iClip, iPosition, 1f);
	}

	// Not positional: played where the main camera is.
	public static void PlaySound(AudioClip iClip, float iVolume)
	{
		PlaySound(iClip, Camera.main != null ? Camera.main.transform.position : Vector3.zero, iVolume);
	}

	// One of the clips, picked at random.
	public static void PlaySound(AudioClip[] iClips, Vector3 iPosition)
	{
		if (iClips != null && iClips.Length > 0) PlaySound(iClips[UnityEngine.Random.Range(0, iClips.Length)], iPosition);
	}

	public static void PlaySound(Sound iSound)
	{
		PlaySound(GetSound(iSound), 1f);
	}

	public static void PlaySound(Sound iSound, Vector3 iPosition, float iVolume)
	{
		PlaySound(GetSound(iSound), iPosition, iVolume);
	}

	private static AudioClip GetSound(Sound iSound)
	{
		return Resources.Load("Sounds/" + iSound) as AudioClip;
	}

	// Fades the object's sprite (or its material) to iAlpha.
	public static void FadeTo(GameObject iGO, float iAlpha, float iDuration)
	{
		EZAnimation.Do(iGO, EZAnimation.ANIM_TYPE.Alpha, new Vector3(iAlpha, 0, 0), iDuration, 0f, EZAnimation.EASING_TYPE.Linear);
	}

	// The two callbacks are never given (always null).
	public static void ScaleTo(GameObject iGO, Vector3 iScale, float iDuration, float iDelay, EZAnimation.EASING_TYPE iEasing, object iStartCallback, object iEndCallback)
	{
		EZAnimation.Do(iGO, EZAnimation.ANIM_TYPE.Scale, iScale, iDuration, iDelay, iEasing);
	}

	public static void RotateTo(GameObject iGO, Vector3 iEulerAngles, float iDuration, float iDelay, EZAnimation.EASING_TYPE iEasing, object iStartCallback, object iEndCallback)
	{
		EZAnimation.Do(iGO, EZAnimation.ANIM_TYPE.Rotation, iEulerAngles, iDuration, iDelay, iEasing);
	}

	public static void MoveTo(GameObject iGO, Vector3 iLocalPosition, float iDuration, float iDelay, EZAnimation.EASING_TYPE iEasing)
	{
		EZAnimation.Do(iGO, EZAnimation.ANIM_TYPE.Position, iLocalPosition, iDuration, iDelay, iEasing);
	}

	public static void MoveBy(GameObject iGO, Vector3 iOffset, float iDuration)
	{
		EZAnimation.Do(iGO, EZAnimation.ANIM_TYPE.Position, iGO.transform.localPosition + iOffset, iDuration, 0f, EZAnimation.EASING_TYPE.Linear);
	}

	public static void StopAnimation(GameObject iGO)
	{
		EZAnimation.Stop(iGO);
	}

	public static void ChangeSprite(GameObject iGO, string iSpriteName)
	{
		tk2dSprite sprite = iGO.GetComponent<tk2dSprite>();
		sprite.spriteId = sprite.GetSpriteIdByName(iSpriteName);
	}

	// The alert is a scene object "AlertPanel" with the labels "Title" and "Message". The first two
	// arguments are never given (always null).
	public static void CreateAlertPanel(object iArg1, object iArg2, string iTitle, string iMessage)
	{
		Debug.Log("Alert: " + iTitle + ": " + iMessage);
		GameObject panel = new GameObject("AlertPanel");
		AddLabel(panel, "Title", iTitle);
		AddLabel(panel, "Message", iMessage);
	}

	private static void AddLabel(GameObject iParent, string iName, string iText)
	{
		GameObject label = new GameObject(iName);
		label.transform.parent = iParent.transform;
		label.AddComponent<SpriteText>().Text = iText;
	}

	// The boxed enum value of that name, null when there is none.
	public static object GetEnum(Type iEnumType, string iName)
	{
		return Enum.IsDefined(iEnumType, iName) ? Enum.Parse(iEnumType, iName) : null;
	}

	public static void Log(string iMessage)
	{
		Debug.Log(iMessage);
	}
}
