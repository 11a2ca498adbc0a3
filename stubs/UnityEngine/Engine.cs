// Stand-in for the Unity engine: the engine's own loop (messages, frames, physics, coroutines, copies), and
// EngineHost, the host's part that Unity's player would do: tests and the example call it, the game never does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public static class EngineHost
	{
		/// Everything logged, as the log callback received it.
		public static readonly List<(string condition, string stackTrace, LogType type)> Logs = new List<(string, string, LogType)>();
		/// Stand-ins in this assembly that keep static state clear it on this.
		internal static event Action resetting;

		/// Empties the world: every object is destroyed, with its scripts' OnDisable and OnDestroy. Time, input, random seed, resources and the log
		/// callback start again; PlayerPrefs stay unless clearPrefs.
		public static void Reset(bool clearPrefs = false)
		{
			Engine.Clear();
			Time.Reset();
			Application.Reset();
			SystemInfo.Reset();
			Input.mouse = Vector3.zero;
			Input.held = Input.heldBefore = false;
			Random.seed = 0;
			Resources.assets.Clear();
			Handheld.moviesPlayed.Clear();
			Logs.Clear();
			if (clearPrefs) PlayerPrefs.DeleteAll();
			if (resetting != null) resetting();
		}

		/// One frame: Start, physics messages, Update, coroutines, LateUpdate, then the frame's destroys.
		public static void Step(float dt = 1f / 60f) { Engine.Frame(dt); }

		public static void Run(float seconds, float dt = 1f / 60f)
		{
			int frames = (int)Math.Ceiling(seconds / dt - 1e-4);
			for (int i = 0; i < frames; i++) Engine.Frame(dt);
		}

		/// A GameObject asset outside the scene: it gets no messages; Instantiate makes live copies.
		public static GameObject CreatePrefab(string name) { return new GameObject(name, true); }

		public static void RegisterResource(string path, Object asset) { Resources.assets[path] = asset; }

		/// What Input reports from the next frame on.
		public static void SetMouse(Vector3 screenPosition, bool pressed)
		{
			Input.mouse = screenPosition;
			Input.held = pressed;
		}

		public static void Pause(bool paused)
		{
			foreach (Component c in Engine.LiveComponents(typeof(MonoBehaviour))) Engine.Send(c, "OnApplicationPause", new object[] { paused });
		}

		internal static void Write(string condition, LogType type) { Deliver(condition, new System.Diagnostics.StackTrace(2).ToString(), type); }
		internal static void WriteException(Exception e) { Deliver(e.GetType().Name + ": " + e.Message, e.StackTrace ?? "", LogType.Exception); }
		static void Deliver(string condition, string stackTrace, LogType type)
		{
			Logs.Add((condition, stackTrace, type));
			Application.LogCallback callback = Application.logCallback;
			if (callback == null) return;
			try { callback(condition, stackTrace, type); }
			catch (Exception e) { Logs.Add((e.GetType().Name + ": " + e.Message, e.StackTrace ?? "", LogType.Exception)); }
		}
	}

	internal static class Engine
	{
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<(Object obj, double at)> doomed = new List<(Object, double)>();
		static HashSet<long> touching = new HashSet<long>();
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		static readonly Dictionary<Type, List<FieldInfo>> fields = new Dictionary<Type, List<FieldInfo>>();

		internal static void Register(GameObject go) { objects.Add(go); }

		/// Like unloading a scene: scripts get OnDisable and OnDestroy.
		internal static void Clear()
		{
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.transform.parent == null) DestroyNow(go);
			foreach (GameObject go in objects)
			{
				foreach (Component c in go.components) { c.destroyed = true; c.live = false; }
				go.destroyed = true;
			}
			objects.Clear();
			doomed.Clear();
			touching.Clear();
		}

		internal static IEnumerable<Component> LiveComponents(Type type)
		{
			foreach (GameObject go in objects.ToArray())
				if (go.inScene && go.activeInHierarchy)
					foreach (Component c in go.components.ToArray())
						if (!c.destroyed && type.IsInstanceOfType(c)) yield return c;
		}

		internal static List<Collider> ActiveColliders()
		{
			List<Collider> list = new List<Collider>();
			foreach (Component c in LiveComponents(typeof(Collider))) if (((Collider)c).enabled) list.Add((Collider)c);
			return list;
		}

		// ---- messages ----

		internal static MethodInfo FindMethod(Type type, string name, int argc)
		{
			MethodInfo found;
			if (methods.TryGetValue((type, name, argc), out found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length == argc) { found = m; break; }
			methods[(type, name, argc)] = found;
			return found;
		}

		/// Calls the named method if the component has it; an exception is logged as Unity logs it.
		internal static bool Send(Component c, string name, object[] args)
		{
			MethodInfo m = args == null ? FindMethod(c.GetType(), name, 0) : FindMethod(c.GetType(), name, args.Length) ?? FindMethod(c.GetType(), name, 0);
			if (m == null) return false;
			try
			{
				object result = m.Invoke(c, m.GetParameters().Length == 0 ? null : args);
				MonoBehaviour mb = c as MonoBehaviour;
				if (result is IEnumerator && mb != null) mb.StartCoroutine((IEnumerator)result);
			}
			catch (TargetInvocationException e) { EngineHost.WriteException(e.InnerException); }
			return true;
		}

		/// Sends Awake, OnEnable and OnDisable as the object's state in the scene now asks.
		internal static void Refresh(GameObject go)
		{
			bool active = go.inScene && go.activeInHierarchy;
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.destroyed) continue;
				if (active && !mb.awoken) { mb.awoken = true; Send(mb, "Awake", null); }
				bool shouldLive = active && mb.enabled && !mb.destroyed && go.inScene && go.activeInHierarchy;
				if (shouldLive && !mb.live) { mb.live = true; Send(mb, "OnEnable", null); }
				else if (!shouldLive && mb.live) { mb.live = false; Send(mb, "OnDisable", null); }
				if (!go.activeInHierarchy) mb.StopAllCoroutines();
			}
			foreach (Transform child in go.transform.children.ToArray()) Refresh(child.gameObject);
		}

		// ---- the frame ----

		internal static void Frame(float dt)
		{
			Time.frames++;
			Time.unscaledDt = dt;
			// Unity caps Time.deltaTime at Time.maximumDeltaTime, but no cap is applied here, so a
			// long dt advances time by its full length in one frame.
			Time.dt = dt * Time.timeScale;
			Time.now += Time.dt;
			Time.realNow += dt;

			for (bool again = true; again; )
			{
				again = false;
				foreach (MonoBehaviour mb in Behaviours())
					if (mb.live && !mb.started) { mb.started = true; again = true; Send(mb, "Start", null); }
			}
			// Physics runs once per frame with the frame's dt, and FixedUpdate is never sent.
			// Unity steps physics and FixedUpdate on a fixed timestep, zero or more times per
			// frame.
			Physics2D();
			foreach (MonoBehaviour mb in Behaviours()) if (mb.live && mb.started) Send(mb, "Update", null);
			foreach (MonoBehaviour mb in Behaviours()) RunCoroutines(mb);
			foreach (MonoBehaviour mb in Behaviours()) if (mb.live && mb.started) Send(mb, "LateUpdate", null);

			foreach (var d in doomed.ToArray())
				if (d.at <= Time.now + 1e-9) { doomed.Remove(d); DestroyNow(d.obj); }
			Input.heldBefore = Input.held;
		}

		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (Component c in LiveComponents(typeof(MonoBehaviour))) list.Add((MonoBehaviour)c);
			return list;
		}

		static void Physics2D()
		{
			List<Collider> cols = ActiveColliders();
			HashSet<long> now = new HashSet<long>();
			for (int i = 0; i < cols.Count; i++)
				for (int j = i + 1; j < cols.Count; j++)
				{
					Collider a = cols[i], b = cols[j];
					if (a.go == b.go || !a.Active || !b.Active || !a.Overlaps(b)) continue;
					long key = ((long)Math.Min(a.id, b.id) << 32) | (uint)Math.Max(a.id, b.id);
					now.Add(key);
					// Only OnTriggerStay and OnCollisionEnter are ever sent. Unity also sends
					// OnTriggerEnter, OnTriggerExit, OnCollisionStay and OnCollisionExit, and
					// scripts never receive those here.
					if (a.isTrigger || b.isTrigger)
					{
						Tell(a.go, "OnTriggerStay", b);
						if (a.Active && b.Active) Tell(b.go, "OnTriggerStay", a);
					}
					else if (!touching.Contains(key))
					{
						Tell(a.go, "OnCollisionEnter", new Collision(b));
						if (a.Active && b.Active) Tell(b.go, "OnCollisionEnter", new Collision(a));
					}
				}
			touching = now;
		}

		/// Collision and trigger messages reach every script of the object, enabled or not, as in Unity.
		static void Tell(GameObject go, string message, object arg)
		{
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour && !c.destroyed && c.awoken) Send(c, message, new object[] { arg });
		}

		static void RunCoroutines(MonoBehaviour mb)
		{
			foreach (Coroutine c in mb.coroutines.ToArray())
			{
				if (c.done || c.lastFrame == Time.frames) continue;
				if (c.waitFor != null && !c.waitFor.done) continue;
				if (Time.now + 1e-6 < c.waitUntil) continue;
				Advance(mb, c);
			}
			mb.coroutines.RemoveAll(c => c.done);
		}

		/// Runs a coroutine to its next yield.
		internal static void Advance(MonoBehaviour mb, Coroutine c)
		{
			if (c.done) return;
			c.lastFrame = Time.frames;
			c.waitFor = null;
			c.waitUntil = 0;
			try
			{
				if (!c.routine.MoveNext()) { c.done = true; return; }
			}
			catch (Exception e) { c.done = true; EngineHost.WriteException(e); return; }
			object y = c.routine.Current;
			// Any other yielded value resumes on the next frame. In Unity, its own waits such as
			// WaitForEndOfFrame or WaitForFixedUpdate resume at other points in the frame.
			if (y is WaitForSeconds) c.waitUntil = Time.now + ((WaitForSeconds)y).seconds;
			else if (y is Coroutine) c.waitFor = (Coroutine)y;
			else if (y is IEnumerator) c.waitFor = mb.StartCoroutine((IEnumerator)y);
		}

		// ---- destroy ----

		internal static void QueueDestroy(Object obj, float delay)
		{
			if (obj == null) return;
			doomed.Add((obj, Time.now + delay));
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj == null) return;
			GameObject go = obj as GameObject;
			Component comp = obj as Component;
			// A Transform passed here is silently ignored, while Unity refuses to destroy a
			// Transform and logs an error.
			if (go != null)
			{
				foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
				foreach (Component c in go.components.ToArray()) Teardown(c);
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				go.destroyed = true;
				objects.Remove(go);
			}
			else if (comp != null && !(comp is Transform))
			{
				Teardown(comp);
				comp.go.components.Remove(comp);
			}
			else if (comp == null) obj.destroyed = true;
		}

		static void Teardown(Component c)
		{
			if (c.destroyed) return;
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null)
			{
				if (mb.live) { mb.live = false; Send(mb, "OnDisable", null); }
				if (mb.awoken) Send(mb, "OnDestroy", null);
				mb.StopAllCoroutines();
			}
			c.destroyed = true;
		}

		// ---- serialization: defaults and copies ----

		static List<FieldInfo> SerializedFields(Type type)
		{
			List<FieldInfo> list;
			if (fields.TryGetValue(type, out list)) return list;
			list = new List<FieldInfo>();
			for (Type t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && Serializable(f.FieldType))
						list.Add(f);
			fields[type] = list;
			return list;
		}

		static bool Serializable(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
			if (typeof(Delegate).IsAssignableFrom(t) || t.IsAbstract || t.IsGenericType) return false;
			if (t.IsValueType && t.Namespace == "UnityEngine") return true;
			return t.IsSerializable && (t.Namespace == null || !t.Namespace.StartsWith("System"));
		}

		static bool IsContainer(Type t) { return !t.IsValueType && t != typeof(string) && !typeof(Object).IsAssignableFrom(t); }

		/// Unity's defaults for a new component: null lists, arrays and serializable classes become empty ones.
		internal static void ApplyDefaults(object target) { ApplyDefaults(target, 0); }
		static void ApplyDefaults(object target, int depth)
		{
			if (depth > 7) return;
			foreach (FieldInfo f in SerializedFields(target.GetType()))
			{
				if (!IsContainer(f.FieldType)) continue;
				object v = f.GetValue(target);
				if (v == null)
				{
					Type t = f.FieldType;
					v = t.IsArray ? Array.CreateInstance(t.GetElementType(), 0) : New(t);
					f.SetValue(target, v);
				}
				if (!(v is IList)) ApplyDefaults(v, depth + 1);
			}
		}

		static object New(Type t)
		{
			return t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
		}

		/// Instantiate: a deep copy of the object's hierarchy whose inner references point into the copy.
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			Component comp = original as Component;
			GameObject src = comp != null ? comp.go : original as GameObject;
			// Unity can instantiate any Object, such as a ScriptableObject or a Material, but only
			// GameObjects and Components can be copied here.
			if (src == null) throw new ArgumentException("The Object you want to instantiate is null or not a GameObject or Component.");
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(src, map);
			foreach (var pair in map)
				if (pair.Key is Component && !(pair.Key is Transform))
					foreach (FieldInfo f in SerializedFields(pair.Key.GetType()))
						f.SetValue(pair.Value, CopyValue(f.GetValue(pair.Key), map, 0));
			copy.name = src.name + "(Clone)";
			if (position.HasValue) { copy.transform.localPos = position.Value; copy.transform.localEuler = rotation.Value.eulerAngles; }
			else { copy.transform.localPos = src.transform.position; copy.transform.localEuler = src.transform.WorldEuler(); }
			copy.asset = false;
			Refresh(copy);
			return comp != null ? map[comp] : copy;
		}

		static GameObject CopyTree(GameObject s, Dictionary<Object, Object> map)
		{
			GameObject g = new GameObject(s.name, true);
			g.activeField = s.activeField;
			g.tag = s.tag;
			g.layer = s.layer;
			map[s] = g;
			map[s.transform] = g.transform;
			g.transform.localPos = s.transform.localPos;
			g.transform.localEuler = s.transform.localEuler;
			g.transform.localScl = s.transform.localScl;
			foreach (Component c in s.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component d = (Component)Activator.CreateInstance(c.GetType(), true);
				d.go = g;
				g.components.Add(d);
				map[c] = d;
			}
			foreach (Transform child in s.transform.children)
			{
				GameObject cg = CopyTree(child.gameObject, map);
				cg.transform.SetParent(g.transform, false);
				cg.asset = false;
			}
			return g;
		}

		static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
		{
			if (v == null) return null;
			Object o = v as Object;
			if (!ReferenceEquals(o, null)) { Object m; return map.TryGetValue(o, out m) ? m : o; }
			Type t = v.GetType();
			if (!IsContainer(t)) return v;
			if (depth > 7) return null;
			if (t.IsArray)
			{
				Array a = (Array)v, b = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) b.SetValue(CopyValue(a.GetValue(i), map, depth + 1), i);
				return b;
			}
			if (v is IList)
			{
				IList list = (IList)Activator.CreateInstance(t);
				foreach (object e in (IList)v) list.Add(CopyValue(e, map, depth + 1));
				return list;
			}
			// The copy keeps the value's runtime type. Unity's default serializer stores a custom
			// class as the field's declared type, so the fields of a derived class would be lost
			// there.
			object copy = New(t);
			foreach (FieldInfo f in SerializedFields(t)) f.SetValue(copy, CopyValue(f.GetValue(v), map, depth + 1));
			return copy;
		}
	}
}
