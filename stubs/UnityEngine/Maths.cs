// Stand-in for Unity's maths types: Vector2, Vector3, Quaternion, Color, Bounds, Mathf, Random, plus Time and Debug.
using System;
using System.Globalization;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float iX, float iY) { x = iX; y = iY; }

		public static Vector2 zero { get { return new Vector2(0, 0); } }
		public static Vector2 one { get { return new Vector2(1, 1); } }
		public static Vector2 up { get { return new Vector2(0, 1); } }
		public static Vector2 right { get { return new Vector2(1, 0); } }

		public float sqrMagnitude { get { return x * x + y * y; } }
		public float magnitude { get { return (float)Math.Sqrt(sqrMagnitude); } }
		public Vector2 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }

		public static float Distance(Vector2 iA, Vector2 iB) { return (iA - iB).magnitude; }
		public static float Dot(Vector2 iA, Vector2 iB) { return iA.x * iB.x + iA.y * iB.y; }
		public static Vector2 Lerp(Vector2 iFrom, Vector2 iTo, float iT) { iT = Mathf.Clamp01(iT); return iFrom + (iTo - iFrom) * iT; }

		public static Vector2 operator +(Vector2 iA, Vector2 iB) { return new Vector2(iA.x + iB.x, iA.y + iB.y); }
		public static Vector2 operator -(Vector2 iA, Vector2 iB) { return new Vector2(iA.x - iB.x, iA.y - iB.y); }
		public static Vector2 operator -(Vector2 iA) { return new Vector2(-iA.x, -iA.y); }
		public static Vector2 operator *(Vector2 iA, float iD) { return new Vector2(iA.x * iD, iA.y * iD); }
		public static Vector2 operator *(float iD, Vector2 iA) { return iA * iD; }
		public static Vector2 operator /(Vector2 iA, float iD) { return new Vector2(iA.x / iD, iA.y / iD); }
		public static bool operator ==(Vector2 iA, Vector2 iB) { return (iA - iB).sqrMagnitude < 9.99999944E-11f; }
		public static bool operator !=(Vector2 iA, Vector2 iB) { return !(iA == iB); }
		public static implicit operator Vector3(Vector2 iV) { return new Vector3(iV.x, iV.y, 0); }
		public static implicit operator Vector2(Vector3 iV) { return new Vector2(iV.x, iV.y); }
		public override bool Equals(object iOther) { return iOther is Vector2 && this == (Vector2)iOther; }
		public override int GetHashCode() { return x.GetHashCode() ^ (y.GetHashCode() << 2); }
		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1})", x, y); }
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float iX, float iY, float iZ) { x = iX; y = iY; z = iZ; }
		public Vector3(float iX, float iY) { x = iX; y = iY; z = 0; }

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 down { get { return new Vector3(0, -1, 0); } }
		public static Vector3 left { get { return new Vector3(-1, 0, 0); } }
		public static Vector3 right { get { return new Vector3(1, 0, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public static Vector3 back { get { return new Vector3(0, 0, -1); } }

		public float sqrMagnitude { get { return x * x + y * y + z * z; } }
		public float magnitude { get { return (float)Math.Sqrt(sqrMagnitude); } }
		public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }
		public void Normalize() { this = normalized; }

		public static float Dot(Vector3 iA, Vector3 iB) { return iA.x * iB.x + iA.y * iB.y + iA.z * iB.z; }
		public static Vector3 Cross(Vector3 iA, Vector3 iB) { return new Vector3(iA.y * iB.z - iA.z * iB.y, iA.z * iB.x - iA.x * iB.z, iA.x * iB.y - iA.y * iB.x); }
		public static float Distance(Vector3 iA, Vector3 iB) { return (iA - iB).magnitude; }
		public static Vector3 Scale(Vector3 iA, Vector3 iB) { return new Vector3(iA.x * iB.x, iA.y * iB.y, iA.z * iB.z); }
		public void Scale(Vector3 iScale) { this = Scale(this, iScale); }
		public static Vector3 Lerp(Vector3 iFrom, Vector3 iTo, float iT) { iT = Mathf.Clamp01(iT); return iFrom + (iTo - iFrom) * iT; }
		public static Vector3 MoveTowards(Vector3 iCurrent, Vector3 iTarget, float iMaxDelta)
		{
			Vector3 d = iTarget - iCurrent;
			float m = d.magnitude;
			return m <= iMaxDelta || m == 0 ? iTarget : iCurrent + d / m * iMaxDelta;
		}

		public static Vector3 operator +(Vector3 iA, Vector3 iB) { return new Vector3(iA.x + iB.x, iA.y + iB.y, iA.z + iB.z); }
		public static Vector3 operator -(Vector3 iA, Vector3 iB) { return new Vector3(iA.x - iB.x, iA.y - iB.y, iA.z - iB.z); }
		public static Vector3 operator -(Vector3 iA) { return new Vector3(-iA.x, -iA.y, -iA.z); }
		public static Vector3 operator *(Vector3 iA, float iD) { return new Vector3(iA.x * iD, iA.y * iD, iA.z * iD); }
		public static Vector3 operator *(float iD, Vector3 iA) { return iA * iD; }
		public static Vector3 operator /(Vector3 iA, float iD) { return new Vector3(iA.x / iD, iA.y / iD, iA.z / iD); }
		public static bool operator ==(Vector3 iA, Vector3 iB) { return (iA - iB).sqrMagnitude < 9.99999944E-11f; }
		public static bool operator !=(Vector3 iA, Vector3 iB) { return !(iA == iB); }
		public override bool Equals(object iOther) { return iOther is Vector3 && this == (Vector3)iOther; }
		public override int GetHashCode() { return x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2); }
		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z); }
	}

	public struct Quaternion
	{
		public float x;
		public float y;
		public float z;
		public float w;

		public Quaternion(float iX, float iY, float iZ, float iW) { x = iX; y = iY; z = iZ; w = iW; }

		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		public static Quaternion AngleAxis(float iAngle, Vector3 iAxis)
		{
			Vector3 n = iAxis.normalized;
			float h = iAngle * Mathf.Deg2Rad * 0.5f, s = (float)Math.Sin(h);
			return new Quaternion(n.x * s, n.y * s, n.z * s, (float)Math.Cos(h));
		}

		// Unity's order: z first, then x, then y.
		public static Quaternion Euler(float iX, float iY, float iZ)
		{
			return AngleAxis(iY, Vector3.up) * AngleAxis(iX, Vector3.right) * AngleAxis(iZ, Vector3.forward);
		}
		public static Quaternion Euler(Vector3 iEuler) { return Euler(iEuler.x, iEuler.y, iEuler.z); }

		public Vector3 eulerAngles
		{
			get
			{
				float sx = Mathf.Clamp(2 * (w * x - y * z), -1, 1);
				float ex, ey, ez;
				if (Math.Abs(sx) > 0.99999f)
				{
					ex = (float)Math.Asin(sx);
					ey = (float)Math.Atan2(-2 * (x * z - w * y), 1 - 2 * (y * y + z * z));
					ez = 0;
				}
				else
				{
					ex = (float)Math.Asin(sx);
					ey = (float)Math.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y));
					ez = (float)Math.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z));
				}
				return new Vector3(Repeat360(ex * Mathf.Rad2Deg), Repeat360(ey * Mathf.Rad2Deg), Repeat360(ez * Mathf.Rad2Deg));
			}
			set { this = Euler(value); }
		}

		static float Repeat360(float iAngle)
		{
			float a = iAngle % 360;
			if (a < 0) a += 360;
			return a >= 359.9999f ? 0 : a;
		}

		public static Quaternion LookRotation(Vector3 iForward, Vector3 iUpwards)
		{
			Vector3 f = iForward.normalized;
			if (f == Vector3.zero) return identity;
			Vector3 r = Vector3.Cross(iUpwards, f).normalized;
			if (r == Vector3.zero) r = Vector3.Cross(Math.Abs(f.x) < 0.9f ? Vector3.right : Vector3.up, f).normalized;
			Vector3 u = Vector3.Cross(f, r);
			// rotation matrix columns r, u, f
			float m00 = r.x, m01 = u.x, m02 = f.x, m10 = r.y, m11 = u.y, m12 = f.y, m20 = r.z, m21 = u.z, m22 = f.z;
			float t = m00 + m11 + m22;
			Quaternion q;
			if (t > 0)
			{
				float s = (float)Math.Sqrt(t + 1) * 2;
				q = new Quaternion((m21 - m12) / s, (m02 - m20) / s, (m10 - m01) / s, 0.25f * s);
			}
			else if (m00 > m11 && m00 > m22)
			{
				float s = (float)Math.Sqrt(1 + m00 - m11 - m22) * 2;
				q = new Quaternion(0.25f * s, (m01 + m10) / s, (m02 + m20) / s, (m21 - m12) / s);
			}
			else if (m11 > m22)
			{
				float s = (float)Math.Sqrt(1 + m11 - m00 - m22) * 2;
				q = new Quaternion((m01 + m10) / s, 0.25f * s, (m12 + m21) / s, (m02 - m20) / s);
			}
			else
			{
				float s = (float)Math.Sqrt(1 + m22 - m00 - m11) * 2;
				q = new Quaternion((m02 + m20) / s, (m12 + m21) / s, 0.25f * s, (m10 - m01) / s);
			}
			return q;
		}
		public static Quaternion LookRotation(Vector3 iForward) { return LookRotation(iForward, Vector3.up); }

		public static float Dot(Quaternion iA, Quaternion iB) { return iA.x * iB.x + iA.y * iB.y + iA.z * iB.z + iA.w * iB.w; }
		public static Quaternion Inverse(Quaternion iQ) { return new Quaternion(-iQ.x, -iQ.y, -iQ.z, iQ.w); }
		public static float Angle(Quaternion iA, Quaternion iB) { return (float)Math.Acos(Math.Min(Math.Abs(Dot(iA, iB)), 1f)) * 2 * Mathf.Rad2Deg; }

		public static Quaternion Lerp(Quaternion iA, Quaternion iB, float iT)
		{
			iT = Mathf.Clamp01(iT);
			float sign = Dot(iA, iB) < 0 ? -1 : 1;
			Quaternion q = new Quaternion(iA.x + (sign * iB.x - iA.x) * iT, iA.y + (sign * iB.y - iA.y) * iT, iA.z + (sign * iB.z - iA.z) * iT, iA.w + (sign * iB.w - iA.w) * iT);
			float m = (float)Math.Sqrt(Dot(q, q));
			return new Quaternion(q.x / m, q.y / m, q.z / m, q.w / m);
		}

		public static Quaternion Slerp(Quaternion iA, Quaternion iB, float iT)
		{
			iT = Mathf.Clamp01(iT);
			float d = Dot(iA, iB);
			if (d < 0) { iB = new Quaternion(-iB.x, -iB.y, -iB.z, -iB.w); d = -d; }
			if (d > 0.9995f) return Lerp(iA, iB, iT);
			double th = Math.Acos(d), s = Math.Sin(th);
			float wa = (float)(Math.Sin((1 - iT) * th) / s), wb = (float)(Math.Sin(iT * th) / s);
			return new Quaternion(iA.x * wa + iB.x * wb, iA.y * wa + iB.y * wb, iA.z * wa + iB.z * wb, iA.w * wa + iB.w * wb);
		}

		public static Quaternion operator *(Quaternion iA, Quaternion iB)
		{
			return new Quaternion(
				iA.w * iB.x + iA.x * iB.w + iA.y * iB.z - iA.z * iB.y,
				iA.w * iB.y + iA.y * iB.w + iA.z * iB.x - iA.x * iB.z,
				iA.w * iB.z + iA.z * iB.w + iA.x * iB.y - iA.y * iB.x,
				iA.w * iB.w - iA.x * iB.x - iA.y * iB.y - iA.z * iB.z);
		}

		public static Vector3 operator *(Quaternion iRotation, Vector3 iPoint)
		{
			Vector3 u = new Vector3(iRotation.x, iRotation.y, iRotation.z);
			Vector3 t = 2 * Vector3.Cross(u, iPoint);
			return iPoint + iRotation.w * t + Vector3.Cross(u, t);
		}

		public static bool operator ==(Quaternion iA, Quaternion iB) { return Dot(iA, iB) > 0.999999f; }
		public static bool operator !=(Quaternion iA, Quaternion iB) { return !(iA == iB); }
		public override bool Equals(object iOther) { return iOther is Quaternion && this == (Quaternion)iOther; }
		public override int GetHashCode() { return x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2) ^ (w.GetHashCode() >> 1); }
		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1}, {3:F1})", x, y, z, w); }
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float iR, float iG, float iB, float iA) { r = iR; g = iG; b = iB; a = iA; }
		public Color(float iR, float iG, float iB) : this(iR, iG, iB, 1) { }

		public static Color red { get { return new Color(1, 0, 0); } }
		public static Color green { get { return new Color(0, 1, 0); } }
		public static Color blue { get { return new Color(0, 0, 1); } }
		public static Color white { get { return new Color(1, 1, 1); } }
		public static Color black { get { return new Color(0, 0, 0); } }
		public static Color yellow { get { return new Color(1, 0.921568632f, 0.0156862754f); } }
		public static Color gray { get { return new Color(0.5f, 0.5f, 0.5f); } }
		public static Color clear { get { return new Color(0, 0, 0, 0); } }

		public static Color Lerp(Color iA, Color iB, float iT) { iT = Mathf.Clamp01(iT); return iA + (iB - iA) * iT; }

		public static Color operator +(Color iA, Color iB) { return new Color(iA.r + iB.r, iA.g + iB.g, iA.b + iB.b, iA.a + iB.a); }
		public static Color operator -(Color iA, Color iB) { return new Color(iA.r - iB.r, iA.g - iB.g, iA.b - iB.b, iA.a - iB.a); }
		public static Color operator *(Color iA, Color iB) { return new Color(iA.r * iB.r, iA.g * iB.g, iA.b * iB.b, iA.a * iB.a); }
		public static Color operator *(Color iA, float iD) { return new Color(iA.r * iD, iA.g * iD, iA.b * iD, iA.a * iD); }
		public static Color operator *(float iD, Color iA) { return iA * iD; }
		public static Color operator /(Color iA, float iD) { return new Color(iA.r / iD, iA.g / iD, iA.b / iD, iA.a / iD); }
		public static bool operator ==(Color iA, Color iB) { return iA.r == iB.r && iA.g == iB.g && iA.b == iB.b && iA.a == iB.a; }
		public static bool operator !=(Color iA, Color iB) { return !(iA == iB); }
		public override bool Equals(object iOther) { return iOther is Color && this == (Color)iOther; }
		public override int GetHashCode() { return r.GetHashCode() ^ (g.GetHashCode() << 2) ^ (b.GetHashCode() >> 2) ^ (a.GetHashCode() >> 1); }
		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a); }
	}

	public struct Bounds
	{
		public Bounds(Vector3 iCenter, Vector3 iSize) { center = iCenter; extents = iSize * 0.5f; }

		public Vector3 center { get; set; }
		public Vector3 extents { get; set; }
		public Vector3 size { get { return extents * 2; } set { extents = value * 0.5f; } }
		public Vector3 min { get { return center - extents; } }
		public Vector3 max { get { return center + extents; } }

		public bool Contains(Vector3 iPoint)
		{
			Vector3 lo = min, hi = max;
			return iPoint.x >= lo.x && iPoint.x <= hi.x && iPoint.y >= lo.y && iPoint.y <= hi.y && iPoint.z >= lo.z && iPoint.z <= hi.z;
		}

		public bool Intersects(Bounds iOther)
		{
			Vector3 a = min, b = max, c = iOther.min, d = iOther.max;
			return a.x <= d.x && b.x >= c.x && a.y <= d.y && b.y >= c.y && a.z <= d.z && b.z >= c.z;
		}

		public Vector3 ClosestPoint(Vector3 iPoint)
		{
			Vector3 lo = min, hi = max;
			return new Vector3(Mathf.Clamp(iPoint.x, lo.x, hi.x), Mathf.Clamp(iPoint.y, lo.y, hi.y), Mathf.Clamp(iPoint.z, lo.z, hi.z));
		}
	}

	public static class Mathf
	{
		public const float PI = (float)Math.PI;
		public const float Deg2Rad = PI / 180f;
		public const float Rad2Deg = 180f / PI;
		public const float Infinity = float.PositiveInfinity;
		public const float Epsilon = float.Epsilon;

		public static float Abs(float iF) { return Math.Abs(iF); }
		public static int Abs(int iF) { return Math.Abs(iF); }
		public static float Min(float iA, float iB) { return iA < iB ? iA : iB; }
		public static int Min(int iA, int iB) { return iA < iB ? iA : iB; }
		public static float Max(float iA, float iB) { return iA > iB ? iA : iB; }
		public static int Max(int iA, int iB) { return iA > iB ? iA : iB; }
		public static float Clamp(float iV, float iMin, float iMax) { return iV < iMin ? iMin : iV > iMax ? iMax : iV; }
		public static int Clamp(int iV, int iMin, int iMax) { return iV < iMin ? iMin : iV > iMax ? iMax : iV; }
		public static float Clamp01(float iV) { return Clamp(iV, 0, 1); }
		public static float Lerp(float iA, float iB, float iT) { return iA + (iB - iA) * Clamp01(iT); }
		public static float InverseLerp(float iA, float iB, float iV) { return iA != iB ? Clamp01((iV - iA) / (iB - iA)) : 0; }
		public static float MoveTowards(float iCurrent, float iTarget, float iMaxDelta) { return Math.Abs(iTarget - iCurrent) <= iMaxDelta ? iTarget : iCurrent + Math.Sign(iTarget - iCurrent) * iMaxDelta; }
		public static float Repeat(float iT, float iLength) { return iT - (float)Math.Floor(iT / iLength) * iLength; }
		public static float PingPong(float iT, float iLength) { iT = Repeat(iT, iLength * 2); return iLength - Math.Abs(iT - iLength); }
		public static float Sin(float iF) { return (float)Math.Sin(iF); }
		public static float Cos(float iF) { return (float)Math.Cos(iF); }
		public static float Tan(float iF) { return (float)Math.Tan(iF); }
		public static float Asin(float iF) { return (float)Math.Asin(iF); }
		public static float Acos(float iF) { return (float)Math.Acos(iF); }
		public static float Atan(float iF) { return (float)Math.Atan(iF); }
		public static float Atan2(float iY, float iX) { return (float)Math.Atan2(iY, iX); }
		public static float Sqrt(float iF) { return (float)Math.Sqrt(iF); }
		public static float Pow(float iF, float iP) { return (float)Math.Pow(iF, iP); }
		public static float Sign(float iF) { return iF >= 0 ? 1 : -1; }
		public static float Floor(float iF) { return (float)Math.Floor(iF); }
		public static float Ceil(float iF) { return (float)Math.Ceiling(iF); }
		public static float Round(float iF) { return (float)Math.Round(iF); }
		public static int FloorToInt(float iF) { return (int)Math.Floor(iF); }
		public static int CeilToInt(float iF) { return (int)Math.Ceiling(iF); }
		public static int RoundToInt(float iF) { return (int)Math.Round(iF); }
		public static bool Approximately(float iA, float iB) { return Math.Abs(iB - iA) < Math.Max(1E-06f * Math.Max(Math.Abs(iA), Math.Abs(iB)), 1.1920929E-07f * 8); }
	}

	public static class Random
	{
		static System.Random generator = new System.Random();

		public static int seed { set { generator = new System.Random(value); } }
		/// <summary>0 to 1, both included.</summary>
		public static float value { get { return (float)(generator.Next(0, 16777217) / 16777216.0); } }
		/// <summary>Max excluded.</summary>
		public static int Range(int iMin, int iMax) { return iMax <= iMin ? iMin : generator.Next(iMin, iMax); }
		/// <summary>Max included.</summary>
		public static float Range(float iMin, float iMax) { return iMin + (iMax - iMin) * value; }

		public static Vector3 insideUnitSphere
		{
			get
			{
				while (true)
				{
					Vector3 v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
					if (v.sqrMagnitude <= 1) return v;
				}
			}
		}

		public static Vector2 insideUnitCircle
		{
			get
			{
				while (true)
				{
					Vector2 v = new Vector2(Range(-1f, 1f), Range(-1f, 1f));
					if (v.sqrMagnitude <= 1) return v;
				}
			}
		}
	}

	public static class Time
	{
		internal static double clock;

		public static float time { get { return (float)clock; } }
		public static float fixedTime { get { return (float)clock; } }
		public static float deltaTime { get; set; }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static int frameCount { get; internal set; }
	}

	public static class Debug
	{
		public static void Log(object iMessage) { Console.WriteLine(iMessage); }
		public static void LogWarning(object iMessage) { Console.WriteLine(iMessage); }
		public static void LogError(object iMessage) { Console.WriteLine(iMessage); }
	}
}
