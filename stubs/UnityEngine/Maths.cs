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

		public float sqrMagnitude { get { return x * x + y * y; } }

		public static Vector2 operator -(Vector2 iA, Vector2 iB) { return new Vector2(iA.x - iB.x, iA.y - iB.y); }
		public static bool operator ==(Vector2 iA, Vector2 iB) { return (iA - iB).sqrMagnitude < 9.99999944E-11f; }
		public static bool operator !=(Vector2 iA, Vector2 iB) { return !(iA == iB); }
		public static implicit operator Vector3(Vector2 iV) { return new Vector3(iV.x, iV.y, 0); }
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

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 left { get { return new Vector3(-1, 0, 0); } }
		public static Vector3 right { get { return new Vector3(1, 0, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }

		public float sqrMagnitude { get { return x * x + y * y + z * z; } }
		public float magnitude { get { return (float)Math.Sqrt(sqrMagnitude); } }
		public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }

		public static Vector3 Cross(Vector3 iA, Vector3 iB) { return new Vector3(iA.y * iB.z - iA.z * iB.y, iA.z * iB.x - iA.x * iB.z, iA.x * iB.y - iA.y * iB.x); }
		public static float Distance(Vector3 iA, Vector3 iB) { return (iA - iB).magnitude; }
		public static Vector3 Scale(Vector3 iA, Vector3 iB) { return new Vector3(iA.x * iB.x, iA.y * iB.y, iA.z * iB.z); }
		public static Vector3 Lerp(Vector3 iFrom, Vector3 iTo, float iT) { iT = Mathf.Clamp01(iT); return iFrom + (iTo - iFrom) * iT; }

		public static Vector3 operator +(Vector3 iA, Vector3 iB) { return new Vector3(iA.x + iB.x, iA.y + iB.y, iA.z + iB.z); }
		public static Vector3 operator -(Vector3 iA, Vector3 iB) { return new Vector3(iA.x - iB.x, iA.y - iB.y, iA.z - iB.z); }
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
		}

		static float Repeat360(float iAngle)
		{
			float a = iAngle % 360;
			if (a < 0) a += 360;
			return a >= 359.9999f ? 0 : a;
		}

		/// <summary>
		/// The up vector is a required argument here; Unity also has a one-argument overload that
		/// defaults to Vector3.up. A zero forward vector gives identity here without the message
		/// Unity logs.
		/// </summary>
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

		public static float Dot(Quaternion iA, Quaternion iB) { return iA.x * iB.x + iA.y * iB.y + iA.z * iB.z + iA.w * iB.w; }
		public static Quaternion Inverse(Quaternion iQ) { return new Quaternion(-iQ.x, -iQ.y, -iQ.z, iQ.w); }
		public static float Angle(Quaternion iA, Quaternion iB) { return (float)Math.Acos(Math.Min(Math.Abs(Dot(iA, iB)), 1f)) * 2 * Mathf.Rad2Deg; }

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
		public static Color blue { get { return new Color(0, 0, 1); } }
		public static Color white { get { return new Color(1, 1, 1); } }
		public static Color black { get { return new Color(0, 0, 0); } }

		/// <summary>
		/// Compares exactly, channel by channel; Unity's Color equality allows a small tolerance,
		/// as its vector equality does.
		/// </summary>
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
		public Vector3 min { get { return center - extents; } }
		public Vector3 max { get { return center + extents; } }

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

		public static float Clamp(float iV, float iMin, float iMax) { return iV < iMin ? iMin : iV > iMax ? iMax : iV; }
		public static float Clamp01(float iV) { return Clamp(iV, 0, 1); }
	}

	public static class Random
	{
		static System.Random generator = new System.Random();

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
	}

	public static class Time
	{
		internal static double clock;

		public static float time { get { return (float)clock; } }
		/// <summary>
		/// Always equals Time.time here. In Unity, fixedTime advances in fixedDeltaTime steps, and
		/// nothing in this loop steps by fixedDeltaTime.
		/// </summary>
		public static float fixedTime { get { return (float)clock; } }
		public static float deltaTime { get; set; }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static int frameCount { get; internal set; }
	}

	public static class Debug
	{
		/// <summary>
		/// All three levels print the same plain line to the console, so errors and warnings can't
		/// be told apart from ordinary logs, unlike in Unity's console.
		/// </summary>
		public static void Log(object iMessage) { Console.WriteLine(iMessage); }
		public static void LogWarning(object iMessage) { Console.WriteLine(iMessage); }
		public static void LogError(object iMessage) { Console.WriteLine(iMessage); }
	}
}
