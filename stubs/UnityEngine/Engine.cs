// Stand-in of the Unity engine: the object registry, life cycle, messages, coroutines, cloning and the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Engine
	{
		internal sealed class Timer { public MonoBehaviour owner; public string method; public double at; public float rate; public bool cancelled; }

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> pendingDestroy = new List<Object>();
		internal static List<(double at, Object o)> timedDestroy = new List<(double, Object)>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<Timer> invokes = new List<Timer>();
		static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();

		internal static GameObject[] Live() => objects.FindAll(g => !g.destroyed && !g.transform.root.gameObject.asset).ToArray();

		internal static void Reset()
		{
			objects = new List<GameObject>();
			pendingDestroy = new List<Object>();
			timedDestroy = new List<(double, Object)>();
			coroutines = new List<Coroutine>();
			invokes = new List<Timer>();
		}

		// ---- messages ----
		internal static MethodInfo FindMethod(Type t, string name, bool withArg)
		{
			if (!methods.TryGetValue((t, name), out MethodInfo[] m))
			{
				m = new MethodInfo[2];
				for (Type k = t; k != null && k != typeof(MonoBehaviour); k = k.BaseType)
					foreach (MethodInfo mi in k.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					{
						if (mi.Name != name || mi.IsGenericMethodDefinition) continue;
						int n = mi.GetParameters().Length;
						if (n < 2 && m[n] == null) m[n] = mi;
					}
				methods[(t, name)] = m;
			}
			return withArg ? m[1] ?? m[0] : m[0] ?? m[1];
		}

		internal static bool Call(MonoBehaviour mb, string name, object arg = null, bool withArg = false)
		{
			MethodInfo m = FindMethod(mb.GetType(), name, withArg);
			if (m == null) return false;
			object[] args = null;
			if (m.GetParameters().Length == 1)
			{
				Type pt = m.GetParameters()[0].ParameterType;
				args = new[] { withArg && (arg == null || pt.IsInstanceOfType(arg)) ? arg : pt.IsValueType ? Activator.CreateInstance(pt) : null };
			}
			try
			{
				if (m.Invoke(mb, args) is IEnumerator e && mb.gameObject.activeInHierarchy) StartCoroutine(mb, e, null);
			}
			catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException); }
			return true;
		}

		// ---- life cycle ----
		internal static void Wake(MonoBehaviour mb)
		{
			mb.awoken = true;
			Call(mb, "Awake");
			if (mb.enabledFlag && !mb.onEnabled && !mb.destroyed && mb.gameObject.activeInHierarchy) Enable(mb);
		}
		internal static void Enable(MonoBehaviour mb) { mb.onEnabled = true; Call(mb, "OnEnable"); }
		internal static void Disable(MonoBehaviour mb) { mb.onEnabled = false; Call(mb, "OnDisable"); }

		internal static void ActiveChanged(GameObject go, bool was)
		{
			bool now = go.activeInHierarchy;
			if (now && !was) Activate(go);
			else if (was && !now) Deactivate(go);
		}
		internal static void Activate(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
			{
				if (!go.activeInHierarchy) return;
				if (c is MonoBehaviour mb && !mb.destroyed)
				{
					if (!mb.awoken) Wake(mb);
					else if (mb.enabledFlag && !mb.onEnabled) Enable(mb);
				}
			}
			foreach (Transform ch in go.transform.children.ToArray())
				if (ch.gameObject.active && go.activeInHierarchy) Activate(ch.gameObject);
		}
		internal static void Deactivate(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour mb)
				{
					if (mb.onEnabled) Disable(mb);
					mb.StopAllCoroutines();
				}
			foreach (Transform ch in go.transform.children.ToArray())
				if (ch.gameObject.active) Deactivate(ch.gameObject);
		}

		internal static void DestroyNow(Object o)
		{
			if (Object.Dead(o)) return;
			if (o is GameObject go)
			{
				if (go.activeInHierarchy) Deactivate(go);
				DestroyTree(go);
				go.transform.parentT?.children.Remove(go.transform);
			}
			else if (o is Transform) Debug.LogError("Destroying the Transform component is not permitted: " + o.name);
			else if (o is Component c)
			{
				if (c is MonoBehaviour mb)
				{
					if (mb.onEnabled) Disable(mb);
					Quit(mb);
				}
				c.gameObject.components.Remove(c);
				c.destroyed = true;
			}
			else o.destroyed = true;
		}
		static void DestroyTree(GameObject go)
		{
			foreach (Transform ch in go.transform.children.ToArray()) DestroyTree(ch.gameObject);
			foreach (Component c in go.components.ToArray())
			{
				if (c is MonoBehaviour mb) Quit(mb);
				c.destroyed = true;
			}
			go.destroyed = true;
			objects.Remove(go);
		}
		static void Quit(MonoBehaviour mb)
		{
			mb.StopAllCoroutines();
			mb.CancelInvoke();
			if (mb.awoken && !mb.destroyed) Call(mb, "OnDestroy");
		}

		// ---- coroutines ----
		internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator e, string method)
		{
			if (e == null) { Debug.LogError("StartCoroutine: routine is null on " + mb.name); return null; }
			if (!mb.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
				return null;
			}
			var co = new Coroutine { owner = mb, root = e, method = method };
			co.stack.Push(e);
			coroutines.Add(co);
			Step(co);
			return co;
		}
		static void Step(Coroutine co)
		{
			co.frame = Time.frames;
			while (!co.done)
			{
				IEnumerator top = co.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception ex) { Debug.LogException(ex); co.done = true; return; }
				if (co.done) return;
				if (!more)
				{
					co.stack.Pop();
					if (co.stack.Count == 0) co.done = true;
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
				co.wait = y;
				if (y is WaitForSeconds w) co.waitUntil = Time.timeD + w.seconds;
				return;
			}
		}
		static bool Ready(Coroutine co)
		{
			if (co.frame >= Time.frames) return false;
			switch (co.wait)
			{
				case WaitForSeconds _: return Time.timeD + 1e-6 >= co.waitUntil;
				case Coroutine c: return c.done;
				case WWW w: return w.isDone;
				case AsyncOperation a: return a.isDone;
				default: return true;
			}
		}

		// ---- cloning ----
		internal static Object Instantiate(Object original, Vector3? pos, Quaternion? rot)
		{
			if (Object.Dead(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original as Component)?.gameObject;
			if (src == null) return original.CloneAsset();
			var map = new Dictionary<Object, Object>();
			GameObject clone = CloneTree(src, map, null);
			clone.name = src.name + "(Clone)";
			Transform t = clone.transform, s = src.transform;
			t.localPos = pos ?? s.position;
			t.localRot = rot ?? s.rotation;
			t.localScl = s.localScl;
			foreach (var kv in map)
				if (kv.Key is Component c) CopyFields(c, (Component)kv.Value, map);
			clone.asset = false;
			if (clone.activeInHierarchy) Activate(clone);
			return map[original];
		}
		static GameObject CloneTree(GameObject s, Dictionary<Object, Object> map, Transform parent)
		{
			var g = new GameObject(s.name) { active = s.active, tag = s.tag, layer = s.layer, asset = parent == null };
			if (s.transform is RectTransform) g.AddComponent<RectTransform>();
			map[s] = g;
			map[s.transform] = g.transform;
			if (parent != null)
			{
				g.transform.parentT = parent;
				parent.children.Add(g.transform);
				g.transform.localPos = s.transform.localPos;
				g.transform.localRot = s.transform.localRot;
				g.transform.localScl = s.transform.localScl;
			}
			for (int i = 1; i < s.components.Count; i++)
			{
				var c = (Component)Activator.CreateInstance(s.components[i].GetType(), true);
				c.gameObject = g;
				g.components.Add(c);
				map[s.components[i]] = c;
			}
			foreach (Transform ch in s.transform.children) CloneTree(ch.gameObject, map, g.transform);
			return g;
		}
		static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
		{
			for (Type k = src.GetType(); k != null && k != typeof(Object) && k != typeof(object); k = k.BaseType)
			{
				if (k == typeof(Component) || k == typeof(MonoBehaviour) || k == typeof(Transform)) continue;
				bool engine = k.Assembly == typeof(Object).Assembly;
				foreach (FieldInfo f in k.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					if (engine || Serialized(f)) f.SetValue(dst, CopyValue(f.GetValue(src), map));
			}
			(dst as Component)?.AfterClone();
		}
		/// <summary>
		/// Only public fields of user types are copied by Instantiate here; Unity also copies
		/// private fields marked SerializeField.
		/// </summary>
		static bool Serialized(FieldInfo f) =>
			f.IsPublic && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)) && SerializableType(f.FieldType);
		static bool SerializableType(Type t)
		{
			if (t.IsArray) return SerializableType(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return SerializableType(t.GetGenericArguments()[0]);
			return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
				|| (t.IsValueType && t.Assembly == typeof(Object).Assembly) || (t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t) && t.Namespace != "System" && !t.IsGenericType);
		}
		static object CopyValue(object v, Dictionary<Object, Object> map)
		{
			switch (v)
			{
				case null: return null;
				case Object o: return map.TryGetValue(o, out Object r) ? r : o;
				case string _: return v;
				case Array a:
					var na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
					for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), map), i);
					return na;
				case IList l when v.GetType().IsGenericType:
					var nl = (IList)Activator.CreateInstance(v.GetType());
					foreach (object x in l) nl.Add(CopyValue(x, map));
					return nl;
				case IDictionary d:
					var nd = (IDictionary)Activator.CreateInstance(v.GetType());
					foreach (DictionaryEntry e in d) nd[e.Key] = CopyValue(e.Value, map);
					return nd;
			}
			Type t = v.GetType();
			if (t.IsValueType || !t.IsDefined(typeof(SerializableAttribute), false) || typeof(Delegate).IsAssignableFrom(t) || t.Namespace == "System") return v;
			object n = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
			if (t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
				n = Activator.CreateInstance(t, true);
			CopyFields(v, n, map);
			return n;
		}

		// ---- frame ----
		static List<MonoBehaviour> Behaviours()
		{
			var r = new List<MonoBehaviour>();
			foreach (GameObject go in objects.ToArray())
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is MonoBehaviour mb) r.Add(mb);
			return r;
		}
		static void RunStart(MonoBehaviour mb) { mb.started = true; Call(mb, "Start"); }

		/// <summary>
		/// Each frame sends only Start, Update and OnGUI here, with OnGUI called once. Unity also
		/// sends FixedUpdate and LateUpdate, and calls OnGUI several times a frame for layout and
		/// events.
		/// </summary>
		internal static void Frame()
		{
			Time.Advance();
			Input.NextFrame();
			foreach (MonoBehaviour mb in Behaviours())
				if (!mb.started && mb.isActiveAndEnabled) RunStart(mb);
			Physics.Triggers();
			foreach (MonoBehaviour mb in Behaviours())
				if (mb.isActiveAndEnabled)
				{
					if (!mb.started) RunStart(mb);
					if (mb.isActiveAndEnabled) Call(mb, "Update");
				}
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done) continue;
				if (Object.Dead(co.owner)) co.done = true;
				else if (Ready(co)) Step(co);
			}
			coroutines.RemoveAll(c => c.done);
			foreach (Timer t in invokes.ToArray())
			{
				if (t.cancelled || Object.Dead(t.owner)) { t.cancelled = true; continue; }
				if (t.at > Time.timeD + 1e-6) continue;
				if (t.rate < 0) t.cancelled = true;
				else t.at += Math.Max(t.rate, 1e-4);
				if (!Call(t.owner, t.method)) Debug.LogError("Trying to Invoke method: " + t.owner.GetType().Name + "." + t.method + " couldn't be called.");
			}
			invokes.RemoveAll(t => t.cancelled);
			GUI.BeginFrame();
			foreach (MonoBehaviour mb in Behaviours())
				if (mb.isActiveAndEnabled) Call(mb, "OnGUI");
			GUI.EndFrame();
			foreach (var td in timedDestroy.ToArray())
				if (td.at <= Time.timeD + 1e-6) { timedDestroy.Remove(td); pendingDestroy.Add(td.o); }
			while (pendingDestroy.Count > 0)
			{
				Object o = pendingDestroy[0];
				pendingDestroy.RemoveAt(0);
				DestroyNow(o);
			}
			Application.EndFrame();
		}

		/// <summary>
		/// The old scene is destroyed and the new one built inside this call, while Unity finishes
		/// a LoadScene on the next frame.
		/// </summary>
		internal static void LoadScene(string name)
		{
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.transform.parentT == null && !go.keep && !go.asset) DestroyNow(go);
			Application.loadedLevelName = name;
			Application.BuildScene(name);
		}
	}
}
