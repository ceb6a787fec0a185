// Stand-in for the Unity player loop: the host's part, used by player/ and the tests.
// One call of Frame runs one frame: Start, FixedUpdate, Update, coroutines, LateUpdate, end-of-frame work.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		internal static readonly List<GameObject> all = new List<GameObject>();
		internal static readonly List<Object> doomed = new List<Object>();
		internal static readonly List<Coroutine> routines = new List<Coroutine>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		internal static int pendingLevel = -1;
		internal static string pendingLevelName;

		public static int requestedLevel = -1;
		public static string requestedLevelName;
		public static string[] levelNames = new string[0];

		/// <summary>
		/// Each such frame advances the clock by exactly 0.02 seconds, however long it really took,
		/// unlike Unity, which measures the frame.
		/// </summary>
		public static void Frame() { Frame(0.02f); }

		public static void Frame(float dt)
		{
			// Exactly one FixedUpdate runs per frame and the fixed step equals the frame time;
			// Unity runs FixedUpdate zero or more times per frame at its own fixed step.
			Time.deltaTime = Time.fixedDeltaTime = dt;
			Time.time += dt;
			Time.frameCount++;
			foreach (Behaviour b in Live())
				// An object deactivated by an earlier Start this frame waits until it is active again
				if (!b.started && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy)
				{
					b.started = true;
					object r = Call(b, "Start", null);
					if (r is IEnumerator e) Run((MonoBehaviour)b, e, null);
				}
			Each("FixedUpdate");
			Resume(y => y is WaitForFixedUpdate);
			Each("Update");
			Resume(y => !(y is WaitForFixedUpdate) && !(y is WaitForEndOfFrame));
			Each("LateUpdate");
			Resume(y => y is WaitForEndOfFrame);
			Input.EndFrame();
			foreach (Object o in doomed.ToArray())
				if (o.destroyAt <= Time.time) DestroyNow(o);
			if (pendingLevel >= 0 || pendingLevelName != null) LoadLevel();
		}

		// An object kept out of the scene, as a prefab is: Instantiate makes live copies of it.
		public static GameObject Prefab(string name)
		{
			GameObject go = new GameObject(name) { asset = true };
			all.Remove(go);
			go.wasActive = false;
			return go;
		}

		// Destroys every object and clears the engine's state, for a new start in the same process.
		public static void Reset()
		{
			foreach (GameObject go in all.ToArray()) DestroyNow(go);
			all.Clear();
			doomed.Clear();
			routines.Clear();
			Time.time = Time.deltaTime = 0f;
			Time.frameCount = 0;
			Input.Clear();
			pendingLevel = requestedLevel = -1;
			pendingLevelName = requestedLevelName = null;
			Application.loadedLevel = 0;
			Application.loadedLevelName = levelNames.Length > 0 ? levelNames[0] : "";
			Application.openedURLs.Clear();
			Application.quitRequested = false;
		}

		static void LoadLevel()
		{
			int index = pendingLevel >= 0 ? pendingLevel : Array.IndexOf(levelNames, pendingLevelName);
			string levelName = pendingLevelName ?? (index < levelNames.Length ? levelNames[index] : "");
			pendingLevel = -1;
			pendingLevelName = null;
			foreach (GameObject go in all.ToArray())
				if (go.transform.parent == null && !go.keep) DestroyNow(go);
			Application.loadedLevel = requestedLevel = index;
			Application.loadedLevelName = requestedLevelName = levelName;
		}

		internal static List<GameObject> Objects() { return all.FindAll(go => !go.destroyed); }

		internal static List<GameObject> Subtree(GameObject root)
		{
			List<GameObject> list = new List<GameObject> { root };
			for (int i = 0; i < list.Count; i++)
				foreach (Transform c in list[i].transform.children) list.Add(c.gameObject);
			return list;
		}

		static List<Behaviour> Live()
		{
			List<Behaviour> list = new List<Behaviour>();
			foreach (GameObject go in Objects())
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is Behaviour b && b.enabled && b.awake && !b.destroyed) list.Add(b);
			return list;
		}

		static void Each(string message)
		{
			foreach (Behaviour b in Live())
				if (b.started && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Call(b, message, null);
		}

		// Calls a message by name, private ones too, with no argument or one.
		internal static object Call(Component target, string method, object value)
		{
			Type type = target.GetType();
			string key = type.FullName + "." + method;
			if (!methods.TryGetValue(key, out MethodInfo m))
			{
				for (Type t = type; t != null && m == null; t = t.BaseType)
					foreach (MethodInfo c in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (c.Name == method && c.GetParameters().Length <= 1) { m = c; break; }
				methods[key] = m;
			}
			if (m == null) return null;
			try
			{
				return m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { value });
			}
			catch (TargetInvocationException e)
			{
				// The script's exception leaves Frame and skips the rest of that frame; Unity logs
				// an exception thrown by a message and goes on calling the other scripts.
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				return null;
			}
		}

		// Awake and OnEnable of a component whose object is active.
		internal static void Wake(Component c)
		{
			if (!(c is Behaviour b) || c.destroyed) return;
			if (!b.awake)
			{
				b.awake = true;
				Call(b, "Awake", null);
			}
			if (b.enabled && !b.destroyed) Call(b, "OnEnable", null);
		}

		// After an object was activated, deactivated or moved: wakes or disables what changed.
		internal static void Refresh(GameObject root)
		{
			foreach (GameObject go in Subtree(root))
			{
				bool now = go.activeInHierarchy && !go.destroyed;
				if (now == go.wasActive) continue;
				go.wasActive = now;
				foreach (Component c in go.components.ToArray())
				{
					if (now) Wake(c);
					else if (c is Behaviour b && b.awake && b.enabled)
					{
						Call(b, "OnDisable", null);
						routines.ForEach(r => { if (r.owner == b) r.done = true; });
					}
				}
			}
		}

		internal static void DestroyNow(Object o)
		{
			doomed.Remove(o);
			if (!o) return;
			if (o is GameObject go)
			{
				go.active = false;
				Refresh(go);
				foreach (GameObject g in Subtree(go))
				{
					foreach (Component c in g.components)
					{
						if (c is Behaviour b && b.awake) Call(b, "OnDestroy", null);
						c.destroyed = true;
					}
					g.destroyed = true;
				}
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				all.RemoveAll(g => g.destroyed);
			}
			else if (o is Component c)
			{
				if (c is Behaviour b && b.awake && b.enabled && c.gameObject.activeInHierarchy) Call(b, "OnDisable", null);
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
			routines.ForEach(r => { if (!r.owner) r.done = true; });
		}

		// A copy of the object, its children and its components' fields, named "X(Clone)".
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = Copy(source, null, map);
			copy.name = source.name + "(Clone)";
			foreach (GameObject go in Subtree(copy))
				foreach (Component c in go.components)
					foreach (FieldInfo f in Fields(c.GetType()))
						if (f.GetValue(c) is Object v && map.TryGetValue(v, out Object mapped)) f.SetValue(c, mapped);
						else if (f.GetValue(c) is Object[] list)
						{
							// A list of objects is the copy's own, pointing into the copy as a prefab's does
							list = (Object[])list.Clone();
							for (int i = 0; i < list.Length; i++)
								if (list[i] != null && map.TryGetValue(list[i], out Object item)) list[i] = item;
							f.SetValue(c, list);
						}
			if (position.HasValue) copy.transform.position = position.Value;
			if (rotation.HasValue) copy.transform.rotation = rotation.Value;
			copy.wasActive = false;
			Refresh(copy);
			return original is GameObject ? copy : map[original];
		}

		static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name) { tag = source.tag, layer = source.layer, active = source.active };
			map[source] = copy;
			Transform t = copy.transform, s = source.transform;
			map[s] = t;
			t.localPosition = s.localPosition;
			t.localRotation = s.localRotation;
			t.localScale = s.localScale;
			if (parent != null)
			{
				t.parent = parent;
				t.localPosition = s.localPosition;
				t.localRotation = s.localRotation;
				t.localScale = s.localScale;
			}
			foreach (Component c in source.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component cc = (Component)Activator.CreateInstance(c.GetType());
				// Every instance field is copied, private and non-serialized ones too, while
				// Unity's Instantiate copies only serialized fields and leaves the rest as a new
				// instance has them.
				foreach (FieldInfo f in Fields(c.GetType())) f.SetValue(cc, f.GetValue(c));
				cc.gameObject = copy;
				cc.destroyed = false;
				if (cc is Behaviour b) b.awake = b.started = false;
				copy.components.Add(cc);
				map[c] = cc;
			}
			foreach (Transform child in s.children) Copy(child.gameObject, t, map);
			copy.wasActive = false;
			return copy;
		}

		static IEnumerable<FieldInfo> Fields(Type type)
		{
			for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (f.Name != "awake" && f.Name != "started") yield return f;
		}

		// Coroutines: run to the first yield now, then resume when what they wait for is done.
		internal static Coroutine Run(MonoBehaviour owner, IEnumerator routine, string method)
		{
			Coroutine co = new Coroutine { owner = owner, method = method };
			if (routine == null || !owner.gameObject.activeInHierarchy) { co.done = true; return co; }
			co.stack.Push(routine);
			routines.Add(co);
			Step(co);
			return co;
		}

		static void Step(Coroutine co)
		{
			while (!co.done)
			{
				IEnumerator top = co.stack.Peek();
				if (!top.MoveNext())
				{
					co.stack.Pop();
					if (co.stack.Count == 0) co.done = true;
					continue;
				}
				if (top.Current is IEnumerator nested) { co.stack.Push(nested); continue; }
				co.wait = top.Current;
				co.frame = Time.frameCount;
				if (co.wait is WaitForSeconds w) w.until = Time.time + w.seconds;
				return;
			}
			routines.Remove(co);
		}

		static void Resume(Predicate<object> phase)
		{
			foreach (Coroutine co in routines.ToArray())
			{
				if (co.done) { routines.Remove(co); continue; }
				object y = co.wait;
				if (!phase(y) || (co.frame >= Time.frameCount && !(y is WaitForEndOfFrame))) continue;
				if (y is WaitForSeconds w && Time.time < w.until) continue;
				if (y is WWW www && !www.isDone) continue;
				if (y is Coroutine other && !other.done) continue;
				Step(co);
			}
		}
	}

	public class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal string method;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object wait;
		internal int frame;
		internal bool done;
	}

	public class YieldInstruction { }

	public class WaitForSeconds : YieldInstruction
	{
		internal float seconds, until;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class WaitForFixedUpdate : YieldInstruction { }
	public class WaitForEndOfFrame : YieldInstruction { }
}
