// Stand-in for EZ GUI's EZAnimation: its easing types, and one tween component (position, scale,
// rotation or alpha) that GHTool adds to an object. It runs in Update over the engine's simulated
// time and removes itself when done.
using System;
using UnityEngine;

public class EZAnimation : MonoBehaviour
{
	public enum EASING_TYPE { Linear, QuadraticIn, Spring }
	public enum ANIM_TYPE { Position, Scale, Rotation, Alpha }

	public ANIM_TYPE type;
	// Local position, local scale or local Euler angles; the alpha is in x.
	public Vector3 start;
	public Vector3 end;
	public float duration;
	public float delay;
	public EASING_TYPE easing;
	private float elapsed;
	private bool stopped;

	// Tweens iGO from its present value to iEnd; a tween of the same type running there stops.
	public static EZAnimation Do(GameObject iGO, ANIM_TYPE iType, Vector3 iEnd, float iDuration, float iDelay, EASING_TYPE iEasing)
	{
		Stop(iGO, iType);
		EZAnimation anim = iGO.AddComponent<EZAnimation>();
		anim.type = iType;
		anim.start = anim.Read();
		anim.end = iEnd;
		anim.duration = iDuration;
		anim.delay = iDelay;
		anim.easing = iEasing;
		return anim;
	}

	// Stops the tweens running on iGO (those of iType only, when given).
	public static void Stop(GameObject iGO, ANIM_TYPE? iType = null)
	{
		foreach (EZAnimation anim in iGO.transform.GetComponentsInChildren<EZAnimation>())
		{
			if (anim.gameObject == iGO && !anim.stopped && (iType == null || anim.type == iType))
			{
				anim.stopped = true;
				Destroy(anim);
			}
		}
	}

	public static float Ease(EASING_TYPE iEasing, float iTime)
	{
		switch (iEasing)
		{
			case EASING_TYPE.QuadraticIn:
				return iTime * iTime;
			case EASING_TYPE.Spring:
				// Overshoots the end, then settles on it.
				return (MathF.Sin(iTime * MathF.PI * (0.2f + 2.5f * iTime * iTime * iTime)) * MathF.Pow(1f - iTime, 2.2f) + iTime) * (1f + 1.2f * (1f - iTime));
			default:
				return iTime;
		}
	}

	void Update()
	{
		if (stopped) return;
		elapsed += Time.deltaTime;
		if (elapsed < delay) return;
		float t = duration > 0 ? Math.Min((elapsed - delay) / duration, 1f) : 1f;
		Write(start + (end - start) * Ease(easing, t));
		if (t >= 1f)
		{
			stopped = true;
			Destroy(this);
		}
	}

	private Vector3 Read()
	{
		Transform t = transform;
		switch (type)
		{
			case ANIM_TYPE.Position: return t.localPosition;
			case ANIM_TYPE.Scale: return t.localScale;
			case ANIM_TYPE.Rotation: return t.localEulerAngles;
			default: return new Vector3(GetColor().a, 0, 0);
		}
	}

	private void Write(Vector3 iValue)
	{
		Transform t = transform;
		switch (type)
		{
			case ANIM_TYPE.Position: t.localPosition = iValue; break;
			case ANIM_TYPE.Scale: t.localScale = iValue; break;
			case ANIM_TYPE.Rotation: t.localEulerAngles = iValue; break;
			default:
				Color color = GetColor();
				color.a = iValue.x;
				tk2dSprite sprite = gameObject.GetComponent<tk2dSprite>();
				if (sprite != null) sprite.color = color;
				else if (gameObject.renderer != null) gameObject.renderer.material.color = color;
				break;
		}
	}

	// The colour of the object's sprite, else of its renderer's material.
	private Color GetColor()
	{
		tk2dSprite sprite = gameObject.GetComponent<tk2dSprite>();
		if (sprite != null) return sprite.color;
		if (gameObject.renderer != null) return gameObject.renderer.material.color;
		return Color.white;
	}
}
