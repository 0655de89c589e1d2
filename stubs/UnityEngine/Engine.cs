// Stand-in for the Unity engine's player loop: message calls (Awake, OnEnable, Start, Update,
// LateUpdate, OnDisable, OnDestroy), coroutines, Invoke, Destroy at the end of the frame,
// Instantiate and scene loading. The host (example/) calls Engine.Frame once a frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> roots = new List<GameObject>();
		internal static bool buildingAsset, sceneLoading;
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		/// <summary>For the host: the object at a path from a scene root, active or not.</summary>
		public static GameObject FindPath(string path)
		{
			string[] parts = path.Split(new[] { '/' }, 2);
			foreach (GameObject root in roots.ToArray())
				if (root.name == parts[0] && !root.destroyed)
				{
					if (parts.Length == 1) return root;
					Transform t = root.transform.Find(parts[1]);
					if (t != null) return t.gameObject;
				}
			return null;
		}

		internal class Invocation { public MonoBehaviour owner; public string method; public float due; }

		internal static MethodInfo Method(Type type, string name, int argCount = 0)
		{
			string key = type.FullName + "." + name + "/" + argCount;
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length == argCount && !m.IsGenericMethod) { found = m; break; }
			methods[key] = found;
			return found;
		}

		internal static void Call(Component c, string name)
		{
			MethodInfo m = Method(c.GetType(), name);
			if (m == null) return;
			object result = Invoke(m, c, null);
			if (result is IEnumerator && c is MonoBehaviour) StartCoroutine((MonoBehaviour)c, (IEnumerator)result);
		}

		internal static void CallMessage(Component c, string name, object value)
		{
			MethodInfo m = Method(c.GetType(), name, 1);
			if (m != null) Invoke(m, c, new object[] { value });
			else if ((m = Method(c.GetType(), name)) != null) Invoke(m, c, null);
		}

		static object Invoke(MethodInfo m, object target, object[] args)
		{
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e)
			{
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				return null;
			}
		}

		/// <summary>Awake, then OnEnable when enabled, for a component on an active object.</summary>
		internal static void Wake(Component c)
		{
			Behaviour b = c as Behaviour;
			if (b == null || !(b is MonoBehaviour) || b.destroyed) return;
			if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
			if (b.enabledFlag && !b.destroyed && b.owner.activeInHierarchy) Call(b, "OnEnable");
		}

		internal static void ActiveChanged(GameObject go, bool was)
		{
			bool now = go.activeInHierarchy;
			if (was == now || sceneLoading) return;
			foreach (GameObject g in Subtree(go))
			{
				if (now && !g.activeInHierarchy) continue;
				foreach (Component c in g.components.ToArray())
				{
					if (now) Wake(c);
					else if (c is MonoBehaviour && ((Behaviour)c).awoken && ((Behaviour)c).enabledFlag) Call(c, "OnDisable");
				}
				if (!now) coroutines.RemoveAll(co => co.owner.owner == g);
			}
		}

		internal static List<GameObject> Subtree(GameObject go)
		{
			List<GameObject> list = new List<GameObject> { go };
			for (int i = 0; i < list.Count; i++)
				foreach (Transform c in list[i].transform.children) list.Add(c.gameObject);
			return list;
		}

		/// <summary>Wakes every active object of a newly built scene or instance.</summary>
		internal static void WakeTree(GameObject go)
		{
			foreach (GameObject g in Subtree(go))
				if (g.activeInHierarchy)
					foreach (Component c in g.components.ToArray()) Wake(c);
		}

		internal static void Destroy(Object obj, float t)
		{
			if (!obj) return;
			destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		static void FlushDestroyed()
		{
			foreach (KeyValuePair<Object, float> pair in destroyQueue.ToArray())
			{
				if (pair.Value > Time.time + 1e-4f) continue;
				destroyQueue.Remove(pair);
				DestroyNow(pair.Key);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (!obj) return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				foreach (GameObject g in Subtree(go))
				{
					foreach (Component c in g.components.ToArray()) DestroyComponent(c, g.activeInHierarchy);
					g.destroyed = true;
				}
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				roots.Remove(go);
				return;
			}
			// A Transform passed here is destroyed like any other component, whereas Unity refuses
			// to destroy a Transform and logs an error.
			Component comp = (Component)obj;
			DestroyComponent(comp, comp.owner.activeInHierarchy);
			comp.owner.components.Remove(comp);
		}

		static void DestroyComponent(Component c, bool active)
		{
			Behaviour b = c as Behaviour;
			if (b is MonoBehaviour && b.awoken)
			{
				if (active && b.enabledFlag) Call(b, "OnDisable");
				Call(b, "OnDestroy");
			}
			c.destroyed = true;
			coroutines.RemoveAll(co => co.owner == (object)c);
			invokes.RemoveAll(i => i.owner == (object)c);
		}

		/// <summary>A deep copy of an object, its children and its components' public fields.</summary>
		internal static Object Instantiate(Object original)
		{
			GameObject src = original is Component ? ((Component)original).gameObject : (GameObject)original;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CloneTree(src, null, map);
			copy.name = src.name + "(Clone)";
			foreach (Object o in map.Values)
				if (o is Component && !(o is Transform)) Remap((Component)o, map);
			if (!sceneLoading) WakeTree(copy);
			return original is Component ? map[original] : copy;
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			bool asset = buildingAsset;
			buildingAsset = false;
			GameObject go = new GameObject(src.name);
			buildingAsset = asset;
			go.activeFlag = src.activeFlag;
			go.tag = src.tag;
			map[src] = go;
			map[src.transform] = go.transform;
			if (parent != null) { roots.Remove(go); go.transform.SetParent(parent, false); }
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localRotation = src.transform.localRotation;
			go.transform.localScale = src.transform.localScale;
			foreach (Component c in src.components)
			{
				if (c is Transform || c.destroyed) continue;
				// As Unity serializes them: public fields, delegates left out; the rest starts fresh.
				Component copy = (Component)Activator.CreateInstance(c.GetType());
				copy.owner = go;
				// Copying goes by visibility alone: every public field is copied, even one marked
				// NonSerialized, and no private field marked SerializeField is, while Unity's
				// serialization copies the second and skips the first.
				foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
					if (!typeof(Delegate).IsAssignableFrom(f.FieldType)) f.SetValue(copy, f.GetValue(c));
				if (copy is Behaviour) ((Behaviour)copy).enabledFlag = ((Behaviour)c).enabledFlag;
				go.components.Add(copy);
				map[c] = copy;
			}
			foreach (Transform child in src.transform.children) CloneTree(child.gameObject, go.transform, map);
			return go;
		}

		/// <summary>
		/// Reference fields and generic lists are pointed at the copies made by CloneTree, but a
		/// field holding an array keeps the very array of the original, whereas Unity gives the
		/// clone its own array with its references remapped too.
		/// </summary>
		static void Remap(Component c, Dictionary<Object, Object> map)
		{
			for (Type t = c.GetType(); t != typeof(MonoBehaviour) && t != typeof(Component) && t != null; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(c);
					Object o = v as Object;
					Object mapped;
					if (!ReferenceEquals(o, null) && map.TryGetValue(o, out mapped)) f.SetValue(c, mapped);
					else if (v is IList && !(v is Array) && v.GetType().IsGenericType)
					{
						IList list = (IList)Activator.CreateInstance(v.GetType());
						foreach (object item in (IList)v)
							list.Add(item is Object && map.ContainsKey((Object)item) ? map[(Object)item] : item);
						f.SetValue(c, list);
					}
				}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine co = new Coroutine { owner = owner, routine = routine };
			Step(co);
			if (!co.done) coroutines.Add(co);
			return co;
		}

		static void Step(Coroutine co)
		{
			if (!co.routine.MoveNext()) { co.done = true; return; }
			object y = co.routine.Current;
			co.wait = y;
			co.resumeAt = y is WaitForSeconds ? Time.time + ((WaitForSeconds)y).seconds - 1e-4f : 0;
			co.stepFrame = Time.frameCount;
		}

		static bool Ready(Coroutine co, bool endOfFrame)
		{
			object w = co.wait;
			if (w is WaitForEndOfFrame) return endOfFrame;
			if (endOfFrame) return false;
			if (co.stepFrame == Time.frameCount && !(w is WaitForSeconds)) return false;
			if (w is WaitForSeconds) return Time.time >= co.resumeAt;
			if (w is AsyncOperation) return ((AsyncOperation)w).isDone;
			if (w is Coroutine) return ((Coroutine)w).done;
			return true;
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done || !co.owner || !co.owner.owner.activeInHierarchy) { coroutines.Remove(co); continue; }
				if (!Ready(co, endOfFrame)) continue;
				Step(co);
				if (co.done) coroutines.Remove(co);
			}
		}

		static List<MonoBehaviour> LiveBehaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject root in roots.ToArray())
				foreach (GameObject g in Subtree(root))
					if (g.activeInHierarchy)
						foreach (Component c in g.components)
						{
							MonoBehaviour m = c as MonoBehaviour;
							if (m != null && m.enabledFlag && m.awoken && !m.destroyed) list.Add(m);
						}
			return list;
		}

		static bool Live(MonoBehaviour m) { return m && m.enabledFlag && m.owner.activeInHierarchy; }

		/// <summary>One frame: Start, Update, coroutines, Invoke, LateUpdate, end of frame, Destroy.</summary>
		public static void Frame()
		{
			Time.Advance();
			foreach (MonoBehaviour m in LiveBehaviours())
				if (!m.started && Live(m)) { m.started = true; Call(m, "Start"); }
			foreach (MonoBehaviour m in LiveBehaviours())
				if (m.started && Live(m)) Call(m, "Update");
			SceneManager.Progress();
			RunCoroutines(false);
			foreach (Invocation i in invokes.ToArray())
			{
				if (i.due > Time.time + 1e-4f || !invokes.Contains(i)) continue;
				invokes.Remove(i);
				if (i.owner) Call(i.owner, i.method);
			}
			foreach (MonoBehaviour m in LiveBehaviours())
				if (m.started && Live(m)) Call(m, "LateUpdate");
			RunCoroutines(true);
			FlushDestroyed();
			Input.keysDown.Clear();
			SceneManager.LoadPending();
		}

		/// <summary>Destroys the scene's objects but those kept, builds the next and wakes it.</summary>
		internal static void ReplaceScene(Action build)
		{
			foreach (GameObject root in roots.ToArray())
				if (!root.keepOnLoad) DestroyNow(root);
			destroyQueue.Clear();
			sceneLoading = true;
			try { build(); }
			finally { sceneLoading = false; }
			Time.timeSinceLevelLoad = 0;
			foreach (GameObject root in roots.ToArray())
				if (!root.keepOnLoad) WakeTree(root);
		}
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal object wait;
		internal float resumeAt;
		internal int stepFrame;
		internal bool done;
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class WaitForEndOfFrame { }
}
