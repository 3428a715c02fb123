// Stand-in for the Unity engine: the player loop (life cycle, coroutines, destroys, level loads) that the host drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class YieldInstruction { }
	public class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
	public class WaitForEndOfFrame : YieldInstruction { }
	public class WaitForFixedUpdate : YieldInstruction { }
	public class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal IEnumerator routine;
		internal double resumeAt;
		internal object waitFor;
		internal int steppedFrame = -1;
		internal bool done;
	}

	public static class Engine
	{
		static readonly List<GameObject> scene = new List<GameObject>();
		static readonly HashSet<Component> awoken = new HashSet<Component>();
		static readonly HashSet<Component> started = new HashSet<Component>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, double>> destroys = new List<KeyValuePair<Object, double>>();
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		internal static bool awakeNow = true;
		internal static int pendingLevel = -1;
		internal static List<AsyncOperation> pendingOps = new List<AsyncOperation>();
		public static bool quit;
		public static int frameCount;
		public static readonly List<string> errors = new List<string>();

		internal static void Register(GameObject go) { scene.Add(go); }
		public static IEnumerable<GameObject> SceneObjects() { return scene.ToList(); }

		// Takes an object and its children out of the scene: the host keeps it as a prefab.
		public static T MakePrefab<T>(T go) where T : GameObject
		{
			foreach (GameObject g in go.transform.Descendants(true)) { g.inScene = false; scene.Remove(g); }
			return go;
		}

		public static bool IsAwake(Component c) { return awoken.Contains(c); }

		internal static void Awaken(Component c)
		{
			if (!awoken.Add(c)) return;
			if (!(c is MonoBehaviour mb)) return;
			Call(mb, "Awake");
			if (mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) Call(mb, "OnEnable");
		}

		static void AwakenActive(GameObject go)
		{
			if (go.activeInHierarchy)
				foreach (Component c in go.components.ToList()) Awaken(c);
		}

		internal static void Activated(GameObject go)
		{
			if (!go.inScene || !awakeNow) return;
			foreach (GameObject g in go.transform.Descendants(true))
			{
				if (!g.activeInHierarchy) continue;
				foreach (Component c in g.components.ToList())
				{
					if (!awoken.Contains(c)) Awaken(c);
					else if (c is Behaviour b && b.enabled) Call(b, "OnEnable");
				}
			}
		}

		internal static void Deactivated(GameObject go)
		{
			foreach (GameObject g in go.transform.Descendants(true))
				foreach (Component c in g.components.ToList())
					if (c is Behaviour b && b.enabled && awoken.Contains(c)) Call(b, "OnDisable");
			coroutines.RemoveAll(co => co.owner.gameObject == null || !co.owner.gameObject.activeInHierarchy);
		}

		static MethodInfo Find(Type type, string name, int preferredArgs)
		{
			var key = (type, name, preferredArgs);
			if (methods.TryGetValue(key, out MethodInfo found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
			{
				MethodInfo[] all = t.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)
					.Where(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethod).ToArray();
				found = all.FirstOrDefault(m => m.GetParameters().Length == preferredArgs) ?? all.FirstOrDefault();
			}
			methods[key] = found;
			return found;
		}

		public static object Call(Component c, string name) { return Invoke(c, Find(c.GetType(), name, 0), null, false); }

		static object Invoke(Component c, MethodInfo m, object value, bool hasValue)
		{
			if (m == null) return null;
			object result = null;
			try
			{
				ParameterInfo[] ps = m.GetParameters();
				object[] args = ps.Length == 0 ? null : new object[] { hasValue ? value : (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
				result = m.Invoke(c, args);
			}
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
			catch (ArgumentException e) { Debug.LogException(e); }
			if (result is IEnumerator routine && c is MonoBehaviour mb && m.ReturnType == typeof(IEnumerator)) StartCoroutine(mb, routine);
			return result;
		}

		internal static void SendMessage(GameObject go, string name, object value, bool hasValue, SendMessageOptions options)
		{
			bool received = false;
			if (go.activeInHierarchy)
				foreach (Component c in go.components.ToList())
				{
					if (!(c is MonoBehaviour) || c.destroyed) continue;
					MethodInfo m = Find(c.GetType(), name, hasValue ? 1 : 0);
					if (m == null) continue;
					received = true;
					Invoke(c, m, value, hasValue);
				}
			if (!received && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + name + " has no receiver!");
		}

		public static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine co = new Coroutine { owner = owner, routine = routine };
			if (routine == null) return co;
			co.stack.Push(routine);
			coroutines.Add(co);
			Step(co);
			return co;
		}

		static void Step(Coroutine co)
		{
			co.steppedFrame = frameCount;
			while (co.stack.Count > 0)
			{
				IEnumerator top = co.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); more = false; co.stack.Clear(); break; }
				if (!more) { co.stack.Pop(); continue; }
				object cur = top.Current;
				if (cur is IEnumerator inner) { co.stack.Push(inner); continue; }
				// WaitForEndOfFrame and WaitForFixedUpdate set no wait in this stub, so the
				// coroutine resumes in the next frame's coroutine pass, after Update. Unity
				// resumes WaitForEndOfFrame at the end of the same frame, and WaitForFixedUpdate
				// after the next physics step.
				if (cur is WaitForSeconds w) co.resumeAt = Time.timeExact + w.seconds;
				else if (cur is Coroutine || cur is AsyncOperation) co.waitFor = cur;
				return;
			}
			co.done = true;
			coroutines.Remove(co);
		}

		static bool Ready(Coroutine co)
		{
			if (Time.timeExact + 1e-6 < co.resumeAt) return false;
			if (co.waitFor is Coroutine c && !c.done) return false;
			if (co.waitFor is AsyncOperation op && !op.isDone) return false;
			co.waitFor = null;
			return true;
		}

		static IEnumerable<MonoBehaviour> Running()
		{
			foreach (GameObject go in scene.ToList())
			{
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.components.ToList())
					if (c is MonoBehaviour mb && !mb.destroyed && mb.enabled && awoken.Contains(mb)) yield return mb;
			}
		}

		static void Each(string name, bool onlyStarted)
		{
			foreach (MonoBehaviour mb in Running())
				if (!onlyStarted || started.Contains(mb)) Call(mb, name);
		}

		// One frame of the player loop.
		public static void Frame()
		{
			frameCount++;
			Time.timeExact += Time.deltaTime;
			foreach (MonoBehaviour mb in Running())
				if (started.Add(mb)) Call(mb, "Start");
			// In this stub FixedUpdate runs exactly once per frame, before Update, and not at all
			// while timeScale is 0. Unity runs it zero or more times a frame, on its fixed
			// timestep.
			if (Time.timeScale > 0) Each("FixedUpdate", true);
			Each("Update", true);
			foreach (Coroutine co in coroutines.ToList())
			{
				if (co.done || co.steppedFrame == frameCount) continue;
				if (co.owner.destroyed || co.owner.gameObject == null || !co.owner.gameObject.activeInHierarchy) { coroutines.Remove(co); continue; }
				if (Ready(co)) Step(co);
			}
			Each("LateUpdate", true);
			Each("OnGUI", true);
			foreach (KeyValuePair<Object, double> d in destroys.ToList())
				if (d.Value <= Time.timeExact + 1e-6) { destroys.Remove(d); DestroyNow(d.Key); }
			Input.EndFrame();
			if (pendingLevel >= 0)
			{
				int level = pendingLevel;
				pendingLevel = -1;
				LoadNow(level);
			}
		}

		public static void Frames(int n) { for (int i = 0; i < n && !quit; i++) Frame(); }

		internal static void Destroy(Object o, float t)
		{
			if ((object)o == null) return;
			destroys.Add(new KeyValuePair<Object, double>(o, Time.timeExact + t));
		}

		internal static void DestroyNow(Object o)
		{
			if ((object)o == null || o.destroyed) return;
			if (o is GameObject go)
			{
				if (go.activeInHierarchy) Deactivated(go);
				List<GameObject> all = go.transform.Descendants(true).ToList();
				foreach (GameObject g in all)
					foreach (Component c in g.components.ToList())
						if (c is MonoBehaviour && awoken.Contains(c)) Call(c, "OnDestroy");
				Transform p = go.transform.parent;
				if (p != null) p.children.Remove(go.transform);
				foreach (GameObject g in all)
				{
					g.destroyed = true;
					foreach (Component c in g.components) { c.destroyed = true; awoken.Remove(c); started.Remove(c); }
					scene.Remove(g);
				}
				coroutines.RemoveAll(co => co.owner.destroyed);
			}
			else if (o is Component c && !(c is Transform))
			{
				if (c is Behaviour b && b.enabled && awoken.Contains(c) && c.gameObject.activeInHierarchy) Call(c, "OnDisable");
				if (awoken.Contains(c)) Call(c, "OnDestroy");
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				coroutines.RemoveAll(co => co.owner == c);
			}
			else o.destroyed = true;
		}

		// Loads a scene at once: every scene object goes, the host builds the new scene on sceneLoaded, then it is awoken.
		public static void LoadNow(int level)
		{
			foreach (GameObject go in scene.Where(g => g.transform.parent == null).ToList()) DestroyNow(go);
			scene.Clear();
			coroutines.Clear();
			destroys.Clear();
			Application.loadedLevel = level;
			awakeNow = false;
			try { SceneManagement.SceneManager.RaiseLoaded(level); }
			finally { awakeNow = true; }
			foreach (GameObject go in scene.ToList()) AwakenActive(go);
			foreach (AsyncOperation op in pendingOps) op.isDone = true;
			pendingOps.Clear();
		}

		// Back to an empty world, for a test's start.
		public static void Reset()
		{
			foreach (GameObject go in scene.ToList()) DestroyNow(go);
			scene.Clear(); awoken.Clear(); started.Clear(); coroutines.Clear(); destroys.Clear(); errors.Clear();
			pendingLevel = -1; pendingOps.Clear(); quit = false; awakeNow = true;
			Time.timeScale = 1f; Time.timeExact = 0;
			Input.Clear();
			Random.InitState(1);
			Debug.lines.Clear();
		}

		internal static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original is GameObject g ? g : ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject copy = CloneTree(source, null, map);
			foreach (KeyValuePair<Object, Object> pair in map.ToList()) if (pair.Value is Component c) Remap(c, map);
			copy.name = source.name + "(Clone)";
			copy.transform.localPosition = position;
			copy.transform.localRotation = rotation;
			// This stub always makes the clone's root active. Unity gives the clone the original's
			// active state.
			copy.SetActiveRaw(true);
			foreach (GameObject each in copy.transform.Descendants(true)) { each.inScene = true; scene.Add(each); }
			foreach (GameObject each in copy.transform.Descendants(true)) AwakenActive(each);
			return map[original];
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name, true) { tag = source.tag, layer = source.layer };
			copy.SetActiveRaw(source.activeSelf);
			map[source] = copy;
			foreach (Component c in source.components)
			{
				Component cc = (Component)c.CloneFields();
				cc.gameObject = copy;
				copy.components.Add(cc);
				map[c] = cc;
			}
			Transform t = copy.transform;
			t.children = new List<Transform>();
			t.AttachRaw(parent);
			if (parent != null) parent.children.Add(t);
			foreach (Transform child in source.transform.children) CloneTree(child.gameObject, t, map);
			return copy;
		}

		static void Remap(Component c, Dictionary<Object, Object> map)
		{
			if (c is Transform) return;
			for (Type t = c.GetType(); t != null && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(c);
					if (v is Object o && map.TryGetValue(o, out Object mapped)) f.SetValue(c, mapped);
					else if (v is Array a && !(v is string))
					{
						Array b = (Array)a.Clone();
						for (int i = 0; i < b.Length; i++)
							if (b.GetValue(i) is Object e && map.TryGetValue(e, out Object m)) b.SetValue(m, i);
						f.SetValue(c, b);
					}
					else if (v is IList list && v.GetType().IsGenericType)
					{
						IList b = (IList)Activator.CreateInstance(v.GetType());
						foreach (object e in list) b.Add(e is Object eo && map.TryGetValue(eo, out Object m) ? m : e);
						f.SetValue(c, b);
					}
				}
		}
	}
}
