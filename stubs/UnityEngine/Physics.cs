// Stand-in for Unity's physics: Rigidbody, colliders, joints, Collision and Physics.OverlapSphere (no simulation: the host delivers collisions).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0,
		FreezePositionZ = 8,
		FreezeRotation = 112,
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }
		public bool isKinematic { get; set; }
		public bool useGravity { get; set; } = true;
		public float mass { get; set; } = 1;
		public Vector3 centerOfMass { get; }
		public RigidbodyConstraints constraints { get; set; }

		// No simulation: a force changes the velocity at once by what one physics step would give.
		/// <summary>Kinematic bodies ignore forces, as in Unity.</summary>
		public void AddForce(Vector3 iForce) { if (!isKinematic) velocity += iForce / mass * Time.fixedDeltaTime; }
		public void AddForce(float iX, float iY, float iZ) { AddForce(new Vector3(iX, iY, iZ)); }
		public void AddRelativeForce(float iX, float iY, float iZ) { AddForce(transform.TransformDirection(new Vector3(iX, iY, iZ))); }
		public void AddTorque(Vector3 iTorque) { }

		/// <summary>Pushes away from iPosition (lowered by iUpwardsModifier), falling off with distance, nothing beyond iRadius.</summary>
		public void AddExplosionForce(float iForce, Vector3 iPosition, float iRadius, float iUpwardsModifier)
		{
			Vector3 away = transform.position - (iPosition - new Vector3(0, iUpwardsModifier, 0));
			float distance = Vector3.Distance(transform.position, iPosition);
			if (iRadius > 0 && distance > iRadius) return;
			float falloff = iRadius > 0 ? 1 - distance / iRadius : 1;
			AddForce(away.normalized * iForce * falloff);
		}
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }

		/// <summary>World box: a unit box scaled by the transform, unless the shape says otherwise.</summary>
		public virtual Bounds bounds { get { return new Bounds(transform.position, Abs(transform.lossyScale)); } }

		internal static Vector3 Abs(Vector3 iV) { return new Vector3(Math.Abs(iV.x), Math.Abs(iV.y), Math.Abs(iV.z)); }
	}

	public class BoxCollider : Collider
	{
		public Vector3 size { get; set; } = Vector3.one;
		public override Bounds bounds { get { return new Bounds(transform.position, Vector3.Scale(size, Abs(transform.lossyScale))); } }
	}

	public struct ContactPoint
	{
		public Vector3 point { get; set; }
		public Collider thisCollider { get; set; }
	}

	/// <summary>Built by Host.Collide about the other object.</summary>
	public class Collision
	{
		public GameObject gameObject { get; set; }
		public Transform transform { get; set; }
		public Rigidbody rigidbody { get; set; }
		public Collider collider { get; set; }
		public Vector3 relativeVelocity { get; set; }
		public ContactPoint[] contacts { get; set; }
	}

	public struct JointLimits
	{
		public float min;
		public float max;
	}

	/// <summary>Joints keep their settings; nothing moves or breaks.</summary>
	public class Joint : Component
	{
		public Rigidbody connectedBody { get; set; }
		public Vector3 anchor { get; set; }
		public Vector3 axis { get; set; } = Vector3.right;
		public float breakForce { get; set; } = float.PositiveInfinity;
	}

	public class SpringJoint : Joint
	{
		public float spring { get; set; } = 2;
		public float damper { get; set; } = 0.2f;
		public float maxDistance { get; set; }
	}

	public class HingeJoint : Joint
	{
		public JointLimits limits { get; set; }
	}

	public static class Physics
	{
		/// <summary>Enabled colliders of active scene objects whose bounds reach into the sphere.</summary>
		public static Collider[] OverlapSphere(Vector3 iPosition, float iRadius)
		{
			List<Collider> found = new List<Collider>();
			foreach (GameObject g in Host.scene.ToArray())
			{
				if (!g.inScene || !g.activeInHierarchy) continue;
				foreach (Collider c in g.GetComponents<Collider>())
				{
					if (c.enabled && (c.bounds.ClosestPoint(iPosition) - iPosition).sqrMagnitude <= iRadius * iRadius) found.Add(c);
				}
			}
			return found.ToArray();
		}
	}
}
