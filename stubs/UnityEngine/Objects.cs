// Stand-in for Unity's object model: Object, GameObject, Component, MonoBehaviour, Transform, Resources.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		static bool Alive(Object iObject) { return (object)iObject != null && !iObject.destroyed; }

		public static implicit operator bool(Object iExists) { return Alive(iExists); }
		public static bool operator ==(Object iX, Object iY)
		{
			if (!Alive(iX) || !Alive(iY)) return !Alive(iX) && !Alive(iY);
			return ReferenceEquals(iX, iY);
		}
		public static bool operator !=(Object iX, Object iY) { return !(iX == iY); }
		public override bool Equals(object iOther) { return iOther is Object ? this == (Object)iOther : iOther == null && !Alive(this); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		/// <summary>Takes effect at the end of the frame (a GameObject with its children, or one component).</summary>
		public static void Destroy(Object iObject) { Destroy(iObject, 0); }
		public static void Destroy(Object iObject, float iDelay) { if ((object)iObject != null) Host.pendingDestroys.Add(new KeyValuePair<Object, double>(iObject, Time.clock + iDelay)); }

		public static Object Instantiate(Object iOriginal) { return Host.Copy(iOriginal, null, Quaternion.identity); }
		public static Object Instantiate(Object iOriginal, Vector3 iPosition, Quaternion iRotation) { return Host.Copy(iOriginal, iPosition, iRotation); }

		/// <summary>Copy of a plain asset (material, texture...), for Instantiate.</summary>
		internal virtual Object CloneAsset() { return (Object)MemberwiseClone(); }
	}

	/// <summary>A field Unity copies on Instantiate although it is not public.</summary>
	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute
	{
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float iSeconds) { seconds = iSeconds; }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public Collider collider { get { return gameObject.collider; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public ParticleEmitter particleEmitter { get { return gameObject.particleEmitter; } }
		public ParticleSystem particleSystem { get { return gameObject.particleSystem; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public T[] GetComponentsInChildren<T>() where T : Component { return gameObject.GetComponentsInChildren<T>(); }
	}

	public class Behaviour : Component
	{
		internal bool isEnabled = true;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				isEnabled = value;
				if (this is MonoBehaviour) Host.Refresh((MonoBehaviour)this);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, live;

		/// <summary>Runs the routine at once up to its first yield, then from frame to frame.</summary>
		public void StartCoroutine(IEnumerator iRoutine) { Host.StartRoutine(this, iRoutine, null); }

		/// <summary>
		/// Both StartCoroutine overloads return nothing here, unlike Unity, where they return a
		/// Coroutine handle that can be kept and stopped.
		/// </summary>
		public void StartCoroutine(string iMethodName)
		{
			MethodInfo method = Host.FindMethod(GetType(), iMethodName, 0);
			if (method == null) Debug.LogError("Coroutine '" + iMethodName + "' couldn't be started!");
			else Host.StartRoutine(this, (IEnumerator)method.Invoke(this, null), iMethodName);
		}

		/// <summary>Stops only the routines started by that name, as Unity does.</summary>
		public void StopCoroutine(string iMethodName)
		{
			foreach (Host.Routine r in Host.routines) if (r.owner == this && r.name == iMethodName) r.done = true;
		}

		public void StopAllCoroutines()
		{
			foreach (Host.Routine r in Host.routines) if (r.owner == this) r.done = true;
		}

		/// <summary>
		/// Writes straight to the console, unlike Unity, where print goes through Debug.Log into
		/// the log.
		/// </summary>
		public static void print(object iMessage) { Console.WriteLine(iMessage); }
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool isPrefabRoot;
		bool isActive = true;
		Transform ownTransform;

		public GameObject(string iName)
		{
			name = iName;
			ownTransform = new Transform();
			ownTransform.gameObject = this;
			components.Add(ownTransform);
			Host.scene.Add(this);
		}

		public string tag { get; set; } = "Untagged";
		public int layer { get; set; }
		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return ownTransform; } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }

		public bool activeSelf { get { return isActive; } }
		public bool activeInHierarchy { get { return isActive && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		/// <summary>Unity 3's flag: reads as activeInHierarchy.</summary>
		public bool active { get { return activeInHierarchy; } }

		/// <summary>In the scene: not destroyed and not part of a prefab made by Host.NewPrefab.</summary>
		internal bool inScene { get { return !destroyed && !transform.root.gameObject.isPrefabRoot; } }

		internal void SetActiveQuietly(bool iValue) { isActive = iValue; }

		public void SetActive(bool iValue)
		{
			isActive = iValue;
			Host.Refresh(this);
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component c in components) if (c is T) return (T)c;
			return null;
		}

		public T[] GetComponents<T>() where T : Component { return components.OfType<T>().ToArray(); }

		public T[] GetComponentsInChildren<T>() where T : Component
		{
			return Host.Hierarchy(this).Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		/// <summary>By class name, looked up in this engine and every loaded assembly ("BoxCollider", "SpringJoint"...).</summary>
		public Component AddComponent(string iClassName)
		{
			Type type = typeof(GameObject).Assembly.GetType("UnityEngine." + iClassName);
			if (type == null) type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(iClassName)).FirstOrDefault(t => t != null);
			if (type == null) { Debug.LogError("AddComponent: no class named '" + iClassName + "'"); return null; }
			return AddComponent(type);
		}

		public Component AddComponent(Type iType)
		{
			Component c = (Component)Activator.CreateInstance(iType, true);
			c.gameObject = this;
			components.Add(c);
			if (c is MonoBehaviour) Host.Refresh((MonoBehaviour)c);
			return c;
		}

		/// <summary>A scene object with that name; a path "a/b" looks under the object named a.</summary>
		public static GameObject Find(string iName)
		{
			string[] parts = iName.Trim('/').Split('/');
			foreach (GameObject g in Host.scene.ToArray())
			{
				if (g.name != parts[0] || !g.inScene || !g.activeInHierarchy) continue;
				if (parts.Length == 1) return g;
				Transform t = g.transform.Find(string.Join("/", parts.Skip(1)));
				if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
			}
			return null;
		}
	}

	public class Transform : Component
	{
		internal List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;

		public Transform parent { get { return parentTransform; } set { SetParent(value, true); } }
		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }

		public void SetParent(Transform iParent, bool iWorldPositionStays)
		{
			Vector3 pos = position, scale = lossyScale;
			Quaternion rot = rotation;
			if (parentTransform != null) Host.RemoveFrom(parentTransform.children, this);
			parentTransform = iParent;
			if (iParent != null) iParent.children.Add(this);
			if (iWorldPositionStays)
			{
				position = pos;
				rotation = rot;
				Vector3 ps = iParent == null ? Vector3.one : iParent.lossyScale;
				localScale = new Vector3(ps.x == 0 ? scale.x : scale.x / ps.x, ps.y == 0 ? scale.y : scale.y / ps.y, ps.z == 0 ? scale.z : scale.z / ps.z);
			}
			Host.Refresh(gameObject);
		}

		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition); }
			set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 lossyScale { get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); } }
		/// <summary>
		/// Read-only here, unlike Unity, where eulerAngles can also be assigned to set the world
		/// rotation.
		/// </summary>
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }

		public Vector3 TransformPoint(Vector3 iPoint)
		{
			Vector3 p = localPosition + localRotation * Vector3.Scale(localScale, iPoint);
			return parentTransform == null ? p : parentTransform.TransformPoint(p);
		}

		public Vector3 InverseTransformPoint(Vector3 iPoint)
		{
			Vector3 p = Quaternion.Inverse(localRotation) * ((parentTransform == null ? iPoint : parentTransform.InverseTransformPoint(iPoint)) - localPosition);
			return new Vector3(localScale.x == 0 ? 0 : p.x / localScale.x, localScale.y == 0 ? 0 : p.y / localScale.y, localScale.z == 0 ? 0 : p.z / localScale.z);
		}

		public Vector3 TransformDirection(Vector3 iDirection) { return rotation * iDirection; }

		public void Translate(float iX, float iY, float iZ) { position += TransformDirection(new Vector3(iX, iY, iZ)); }
		public void Rotate(Vector3 iEulerAngles) { localRotation = localRotation * Quaternion.Euler(iEulerAngles); }
		public void Rotate(Vector3 iAxis, float iAngle) { localRotation = localRotation * Quaternion.AngleAxis(iAngle, iAxis); }

		/// <summary>A direct child by name; "a/b" walks down.</summary>
		public Transform Find(string iName)
		{
			Transform t = this;
			foreach (string part in iName.Split('/'))
			{
				t = t.children.FirstOrDefault(c => c.gameObject.name == part);
				if (t == null) return null;
			}
			return t;
		}
		public Transform FindChild(string iName) { return Find(iName); }
	}

	public static class Resources
	{
		internal static Dictionary<string, Object> registry = new Dictionary<string, Object>();

		public static Object Load(string iPath)
		{
			Object found;
			return registry.TryGetValue(iPath, out found) ? found : null;
		}

		/// <summary>Host call: what Load returns for that path.</summary>
		public static void Register(string iPath, Object iObject) { registry[iPath] = iObject; }
	}
}
