// Stand-in for the Unity engine's own player loop, physics callbacks and OS: the calls the host
// program (example/ and tests/) makes to drive the scripts. Not part of Unity's API.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
	public struct PlayedSound
	{
		public string clipName;
		public Vector3 position;
		public float volume;
	}

	public static class Host
	{
		/// <summary>Every sound played since the last Reset, in order.</summary>
		public static List<PlayedSound> playedSounds = new List<PlayedSound>();

		internal class Routine
		{
			public MonoBehaviour owner;
			public string name;
			public Stack<IEnumerator> stack = new Stack<IEnumerator>();
			public object waitFor;
			public double resumeAt;
			public int steppedFrame;
			public bool done;
		}

		internal static List<GameObject> scene = new List<GameObject>();
		internal static List<Routine> routines = new List<Routine>();
		internal static List<KeyValuePair<Object, double>> pendingDestroys = new List<KeyValuePair<Object, double>>();
		static bool copying;
		static string dataFolder;
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		/// <summary>Empties the scene and the Resources registry, clears input, sounds and the clock, and puts Application, SystemInfo and Screen back to their defaults.</summary>
		public static void Reset()
		{
			foreach (GameObject g in scene.ToArray()) if (!g.destroyed && g.transform.parent == null) DestroyNow(g);
			scene.Clear();
			routines.Clear();
			pendingDestroys.Clear();
			Resources.registry.Clear();
			playedSounds.Clear();
			Input.touches = new Touch[0];
			Input.keyDown = null;
			TouchScreenKeyboard.lastOpened = null;
			Time.clock = 0;
			Time.deltaTime = 0;
			Time.frameCount = 0;
			Time.fixedDeltaTime = 0.02f;
			Application.platform = RuntimePlatform.Android;
			if (dataFolder != null && Directory.Exists(dataFolder)) Directory.Delete(dataFolder, true);
			dataFolder = Directory.CreateTempSubdirectory("engine-").FullName;
			Application.persistentDataPath = dataFolder;
			Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			SystemInfo.deviceUniqueIdentifier = "test-device-id";
			Screen.width = 960;
			Screen.height = 640;
			Camera.main = null;
		}

		/// <summary>A new object that is not in the scene (a prefab): none of its components get messages.</summary>
		public static GameObject NewPrefab(string iName)
		{
			GameObject prefab = new GameObject(iName);
			prefab.isPrefabRoot = true;
			return prefab;
		}

		/// <summary>Runs one frame of iDeltaTime simulated seconds.</summary>
		public static void Frame(float iDeltaTime = 1f / 30f)
		{
			Time.frameCount++;
			Time.clock += iDeltaTime;
			Time.deltaTime = iDeltaTime;
			foreach (MonoBehaviour b in LiveBehaviours()) if (b.live && !b.started) { b.started = true; Send(b, "Start"); }
			// Only Start and Update are sent each frame. Unity also sends FixedUpdate and
			// LateUpdate, but no script gets those here.
			foreach (MonoBehaviour b in LiveBehaviours()) if (b.live && b.started) Send(b, "Update");
			foreach (Routine r in routines.ToArray()) if (!r.done && r.steppedFrame < Time.frameCount && Ready(r)) Step(r);
			routines.RemoveAll(r => r.done);
			for (int guard = 0; guard < 100; guard++)
			{
				KeyValuePair<Object, double>[] due = pendingDestroys.Where(p => p.Value <= Time.clock + 1e-6).ToArray();
				if (due.Length == 0) break;
				pendingDestroys.RemoveAll(p => p.Value <= Time.clock + 1e-6);
				foreach (KeyValuePair<Object, double> p in due) if (!p.Key.destroyed) DestroyNow(p.Key);
			}
			Input.keyDown = null;
		}

		/// <summary>Runs frames until iSeconds of simulated time have passed.</summary>
		public static void Run(float iSeconds, float iDeltaTime = 1f / 30f)
		{
			int frames = (int)Math.Ceiling(iSeconds / iDeltaTime - 1e-3);
			for (int i = 0; i < frames; i++) Frame(iDeltaTime);
		}

		/// <summary>Runs frames until iCondition holds or iMaxRealSeconds of real time pass (real HTTP needs real time); returns iCondition().</summary>
		public static bool RunUntil(Func<bool> iCondition, float iMaxRealSeconds = 10f, float iDeltaTime = 1f / 30f)
		{
			DateTime end = DateTime.UtcNow.AddSeconds(iMaxRealSeconds);
			while (!iCondition() && DateTime.UtcNow < end)
			{
				Frame(iDeltaTime);
				Thread.Sleep(2);
			}
			return iCondition();
		}

		/// <summary>What physics sends: OnCollisionEnter to iSelf's components, with a Collision about iOther.</summary>
		public static void Collide(GameObject iSelf, GameObject iOther, Vector3 iRelativeVelocity, Collider iThisCollider = null)
		{
			Collision collision = new Collision();
			collision.gameObject = iOther;
			collision.transform = iOther.transform;
			collision.rigidbody = iOther.rigidbody;
			collision.collider = iOther.collider;
			collision.relativeVelocity = iRelativeVelocity;
			ContactPoint contact = new ContactPoint();
			contact.thisCollider = iThisCollider != null ? iThisCollider : iSelf.collider;
			// The single contact point lies midway between the two objects' positions, not on
			// their surfaces where Unity's physics would place it.
			contact.point = (iSelf.transform.position + iOther.transform.position) * 0.5f;
			collision.contacts = new ContactPoint[] { contact };
			SendPhysics(iSelf, "OnCollisionEnter", collision);
		}

		public static void TriggerEnter(GameObject iSelf, Collider iOther) { SendPhysics(iSelf, "OnTriggerEnter", iOther); }
		public static void TriggerStay(GameObject iSelf, Collider iOther) { SendPhysics(iSelf, "OnTriggerStay", iOther); }
		public static void TriggerExit(GameObject iSelf, Collider iOther) { SendPhysics(iSelf, "OnTriggerExit", iOther); }

		/// <summary>Sets the touches that Input reports (they stay until the next call).</summary>
		public static void SetTouches(params Touch[] iTouches) { Input.touches = iTouches ?? new Touch[0]; }

		/// <summary>A key pressed (Escape is Android's back button): Input.GetKeyDown tells it during the next frame.</summary>
		public static void PressKey(KeyCode iKey) { Input.keyDown = iKey; }

		/// <summary>What the OS sends when the app goes to the background (true) or comes back (false): OnApplicationPause to the live scripts.</summary>
		public static void ApplicationPause(bool iPaused)
		{
			foreach (MonoBehaviour b in LiveBehaviours()) if (b.live) Send(b, "OnApplicationPause", iPaused);
		}

		// Removes that very item (Object's == treats every destroyed object as equal).
		internal static void RemoveFrom<T>(List<T> iList, T iItem) where T : class
		{
			int i = iList.FindIndex(x => ReferenceEquals(x, iItem));
			if (i >= 0) iList.RemoveAt(i);
		}

		// Physics messages also reach disabled scripts, as in Unity.
		static void SendPhysics(GameObject iSelf, string iMessage, object iArgument)
		{
			if (!iSelf || !iSelf.inScene || !iSelf.activeInHierarchy) return;
			foreach (MonoBehaviour b in iSelf.components.OfType<MonoBehaviour>().ToArray()) if (b.awoken && !b.destroyed) Send(b, iMessage, iArgument);
		}

		static List<MonoBehaviour> LiveBehaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject g in scene.ToArray()) if (!g.destroyed && g.inScene && g.activeInHierarchy) list.AddRange(g.components.OfType<MonoBehaviour>());
			return list;
		}

		internal static IEnumerable<GameObject> Hierarchy(GameObject iRoot)
		{
			yield return iRoot;
			foreach (Transform child in iRoot.transform.children.ToArray()) foreach (GameObject g in Hierarchy(child.gameObject)) yield return g;
		}

		/// <summary>A message method by name (private ones too), the most derived first; null if none.</summary>
		internal static MethodInfo FindMethod(Type iType, string iName, int iMaxParameters)
		{
			string key = iType.FullName + "." + iName + iMaxParameters;
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = iType; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(m => m.Name == iName && m.GetParameters().Length <= iMaxParameters)
					.OrderByDescending(m => m.GetParameters().Length).FirstOrDefault();
			}
			methods[key] = found;
			return found;
		}

		internal static void Send(MonoBehaviour iTarget, string iMessage, object iArgument = null)
		{
			MethodInfo method = FindMethod(iTarget.GetType(), iMessage, 1);
			if (method == null) return;
			try
			{
				object result = method.Invoke(iTarget, method.GetParameters().Length == 0 ? null : new object[] { iArgument });
				if (result is IEnumerator) StartRoutine(iTarget, (IEnumerator)result, null);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException);
			}
		}

		/// <summary>Calls Awake, OnEnable and OnDisable on the object's scripts as their state now asks; stops the coroutines of inactive ones.</summary>
		internal static void Refresh(GameObject iRoot)
		{
			if (copying) return;
			foreach (GameObject g in Hierarchy(iRoot).ToArray()) foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToArray()) Refresh(b);
		}

		internal static void Refresh(MonoBehaviour iBehaviour)
		{
			GameObject g = iBehaviour.gameObject;
			bool active = !iBehaviour.destroyed && g.inScene && g.activeInHierarchy;
			if (active && !iBehaviour.awoken)
			{
				iBehaviour.awoken = true;
				Send(iBehaviour, "Awake");
			}
			if (active && iBehaviour.enabled && !iBehaviour.live && !iBehaviour.destroyed)
			{
				iBehaviour.live = true;
				Send(iBehaviour, "OnEnable");
			}
			else if ((!active || !iBehaviour.enabled) && iBehaviour.live)
			{
				iBehaviour.live = false;
				Send(iBehaviour, "OnDisable");
			}
			if (!active) foreach (Routine r in routines) if (r.owner == iBehaviour) r.done = true;
		}

		internal static void StartRoutine(MonoBehaviour iOwner, IEnumerator iRoutine, string iName)
		{
			if (!iOwner.gameObject.inScene || !iOwner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + iOwner.name + "' is inactive!");
				return;
			}
			Routine r = new Routine();
			r.owner = iOwner;
			r.name = iName;
			r.stack.Push(iRoutine);
			routines.Add(r);
			Step(r);
		}

		static bool Ready(Routine iRoutine)
		{
			if (iRoutine.waitFor is WWW) return ((WWW)iRoutine.waitFor).isDone;
			// Apart from WWW and WaitForSeconds, any yielded value resumes the coroutine on the
			// next frame, null included. Unity instead waits for the end of the frame on
			// WaitForEndOfFrame, and for a yielded Coroutine to finish.
			return Time.clock >= iRoutine.resumeAt - 1e-6;
		}

		static void Step(Routine iRoutine)
		{
			iRoutine.steppedFrame = Time.frameCount;
			iRoutine.waitFor = null;
			iRoutine.resumeAt = 0;
			while (!iRoutine.done)
			{
				IEnumerator top = iRoutine.stack.Peek();
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogError(e);
					more = false;
					iRoutine.stack.Clear();
				}
				if (iRoutine.owner.destroyed) iRoutine.done = true;
				if (!more)
				{
					if (iRoutine.stack.Count > 0) iRoutine.stack.Pop();
					if (iRoutine.stack.Count == 0) iRoutine.done = true;
					continue;
				}
				object current = top.Current;
				if (current is IEnumerator)
				{
					iRoutine.stack.Push((IEnumerator)current);
					continue;
				}
				if (current is WaitForSeconds) iRoutine.resumeAt = Time.clock + ((WaitForSeconds)current).seconds;
				iRoutine.waitFor = current;
				return;
			}
		}

		/// <summary>Destroys at once: OnDisable then OnDestroy on the scripts (a GameObject with its children, or one component).</summary>
		internal static void DestroyNow(Object iObject)
		{
			if (iObject is GameObject)
			{
				GameObject root = (GameObject)iObject;
				GameObject[] all = Hierarchy(root).ToArray();
				MonoBehaviour[] scripts = all.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray();
				foreach (MonoBehaviour b in scripts) if (b.live) { b.live = false; Send(b, "OnDisable"); }
				foreach (MonoBehaviour b in scripts) if (b.awoken) Send(b, "OnDestroy");
				foreach (GameObject g in all)
				{
					foreach (Component c in g.components) c.destroyed = true;
					g.destroyed = true;
					RemoveFrom(scene, g);
				}
				if (root.transform.parent != null) RemoveFrom(root.transform.parent.children, root.transform);
			}
			else if (iObject is Component && !(iObject is Transform))
			{
				Component c = (Component)iObject;
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null && b.live) { b.live = false; Send(b, "OnDisable"); }
				if (b != null && b.awoken) Send(b, "OnDestroy");
				RemoveFrom(c.gameObject.components, c);
			}
			iObject.destroyed = true;
			foreach (Routine r in routines) if (r.owner.destroyed) r.done = true;
		}

		/// <summary>Instantiate: copies a GameObject with its children and components, as Unity's serialization does.</summary>
		internal static Object Copy(Object iOriginal, Vector3? iPosition, Quaternion iRotation)
		{
			if (!iOriginal) throw new ArgumentException("The Object you want to instantiate is null.");
			if (!(iOriginal is GameObject) && !(iOriginal is Component))
			{
				Object asset = iOriginal.CloneAsset();
				asset.name = iOriginal.name + "(Clone)";
				return asset;
			}
			GameObject source = iOriginal is Component ? ((Component)iOriginal).gameObject : (GameObject)iOriginal;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			copying = true;
			GameObject copy = CopyObject(source, map);
			copying = false;
			copy.name = source.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map.ToArray())
			{
				if (pair.Key is Behaviour) ((Behaviour)pair.Value).isEnabled = ((Behaviour)pair.Key).isEnabled;
				if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
			}
			if (iPosition.HasValue)
			{
				copy.transform.position = iPosition.Value;
				copy.transform.rotation = iRotation;
			}
			Refresh(copy);
			return map[iOriginal];
		}

		static GameObject CopyObject(GameObject iSource, Dictionary<Object, Object> iMap)
		{
			GameObject copy = new GameObject(iSource.name);
			iMap[iSource] = copy;
			copy.tag = iSource.tag;
			copy.layer = iSource.layer;
			copy.SetActiveQuietly(iSource.activeSelf);
			Transform from = iSource.transform, to = copy.transform;
			iMap[from] = to;
			to.localPosition = from.localPosition;
			to.localRotation = from.localRotation;
			to.localScale = from.localScale;
			foreach (Component c in iSource.components)
			{
				if (c is Transform) continue;
				Component made = (Component)Activator.CreateInstance(c.GetType(), true);
				made.gameObject = copy;
				copy.components.Add(made);
				iMap[c] = made;
			}
			foreach (Transform child in from.children)
			{
				GameObject childCopy = CopyObject(child.gameObject, iMap);
				childCopy.transform.SetParent(to, false);
			}
			return copy;
		}

		// Game scripts: public and [SerializeField] fields; stand-in components (engine, plug-ins): all their own fields.
		static void CopyFields(Object iFrom, Object iTo, Dictionary<Object, Object> iMap)
		{
			bool whole = iFrom.GetType().Assembly == typeof(Host).Assembly;
			for (Type t = iFrom.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsNotSerialized || typeof(Delegate).IsAssignableFrom(f.FieldType) || typeof(IDictionary).IsAssignableFrom(f.FieldType)) continue;
					if (!whole && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
					f.SetValue(iTo, CopyValue(f.GetValue(iFrom), iMap));
				}
			}
		}

		static object CopyValue(object iValue, Dictionary<Object, Object> iMap)
		{
			Object found;
			if (iValue is Object) return iMap.TryGetValue((Object)iValue, out found) ? found : iValue;
			if (iValue is Array)
			{
				Array from = (Array)iValue;
				Array to = Array.CreateInstance(from.GetType().GetElementType(), from.Length);
				for (int i = 0; i < from.Length; i++) to.SetValue(CopyValue(from.GetValue(i), iMap), i);
				return to;
			}
			if (iValue is IList && iValue.GetType().IsGenericType)
			{
				IList to = (IList)Activator.CreateInstance(iValue.GetType());
				foreach (object item in (IList)iValue) to.Add(CopyValue(item, iMap));
				return to;
			}
			// Any other value is kept as it is. A field holding a plain class object therefore
			// ends up shared by the copy and the original, whereas Unity's Instantiate gives the
			// copy its own serialized instance.
			return iValue;
		}
	}
}
