// Stands in for Unity's player loop: the frame loop a host calls, messages by reflection, coroutines, Invoke, Destroy,
// Instantiate and the missing-art placeholders.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>The frame loop the host and tests call. One Step is one frame of a fixed 1/30 s.</summary>
	public static partial class EngineLoop
	{
		public const float FrameTime = 1f / 30f;
		/// <summary>Exceptions thrown by game code inside messages and coroutines (they are also logged, as Unity does).</summary>
		public static readonly List<Exception> Exceptions = new List<Exception>();

		public static void Step()
		{
			Time.BeginFrame(FrameTime);
			Engine.inStep = true;
			try {
				Engine.RunStarts();
				foreach (MonoBehaviour mb in Engine.behaviours.ToArray())
					if (!mb.destroyed && mb.started && mb.isActiveAndEnabled) Engine.Call(mb, "Update");
				Engine.RunCoroutines(0);
				Engine.RunInvokes();
				foreach (MonoBehaviour mb in Engine.behaviours.ToArray())
					if (!mb.destroyed && mb.started && mb.isActiveAndEnabled) Engine.Call(mb, "LateUpdate");
				Engine.RunCoroutines(1);
				// Fixed steps run after Update and LateUpdate, and bodies move before FixedUpdate,
				// whereas Unity runs FixedUpdate and then its physics step ahead of Update in the
				// frame.
				while (Time.NextFixedStep()) {
					foreach (Rigidbody rb in Engine.bodies.ToArray()) if (!rb.destroyed && rb.gameObject.activeInHierarchy) rb.Integrate(Time.fixedDeltaTime);
					foreach (MonoBehaviour mb in Engine.behaviours.ToArray())
						if (!mb.destroyed && mb.started && mb.isActiveAndEnabled) Engine.Call(mb, "FixedUpdate");
					Engine.RunCoroutines(2);
				}
				Time.EndFixed();
				Engine.RunTimedDestroys();
			} finally {
				Engine.inStep = false;
				Engine.FlushDestroys();
				Input.EndFrame();
			}
		}

		/// <summary>Destroys every object and clears placeholders, caches, PlayerPrefs cache, Input and Time.</summary>
		public static void Reset()
		{
			Engine.inStep = false;
			foreach (GameObject go in Engine.scene.ToArray())
				if (!go.destroyed && go.transform.parentTransform == null) Engine.DestroyNow(go);
			Engine.scene.Clear(); Engine.behaviours.Clear(); Engine.pendingStart.Clear(); Engine.bodies.Clear();
			Engine.coroutines.Clear(); Engine.invokes.Clear(); Engine.destroyQueue.Clear(); Engine.timedDestroys.Clear();
			Engine.placeholders.Clear(); Engine.dying.Clear();
			Resources.ClearCache();
			Shader.cache.Clear();
			Time.Reset();
			Random.seed = 0;
			Input.Reset();
			PlayerPrefs.ResetCache();
			Application.ResetState();
			Network.ResetState();
			Exceptions.Clear();
		}
	}

	internal static partial class Engine
	{
		/// <summary>How many placeholders fill an array field that the missing scene would have filled.</summary>
		const int PlaceholderArrayLength = 20;
		/// <summary>Array lengths that the prefab being described gives by field name.</summary>
		internal static readonly Dictionary<string, int> arrayLengths = new Dictionary<string, int>();

		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();
		internal static readonly List<Rigidbody> bodies = new List<Rigidbody>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		internal static readonly List<KeyValuePair<Object, float>> timedDestroys = new List<KeyValuePair<Object, float>>();
		internal static readonly Dictionary<string, GameObject> placeholders = new Dictionary<string, GameObject>();
		internal static readonly HashSet<Object> dying = new HashSet<Object>();
		internal static bool inStep;
		const int MaxPlaceholderDepth = 3;

		internal class InvokeEntry { public MonoBehaviour owner; public string method; public float time, rate; public int frame; }

		internal static void Report(Exception e)
		{
			if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
			EngineLoop.Exceptions.Add(e);
			Debug.LogException(e);
		}

		// ---- messages ----
		static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo[]> methodCache = new Dictionary<KeyValuePair<Type, string>, MethodInfo[]>();

		static MethodInfo[] Methods(Type type, string name)
		{
			KeyValuePair<Type, string> key = new KeyValuePair<Type, string>(type, name);
			MethodInfo[] found;
			if (methodCache.TryGetValue(key, out found)) return found;
			List<MethodInfo> list = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1 && !list.Exists(x => x.GetBaseDefinition() == m.GetBaseDefinition())) list.Add(m);
			found = list.ToArray();
			methodCache[key] = found;
			return found;
		}

		internal static bool HasMethod(MonoBehaviour mb, string name) { return Methods(mb.GetType(), name).Length > 0; }

		/// <summary>Calls a message with no argument; returns what it returned.</summary>
		internal static object Call(MonoBehaviour mb, string name) { return CallWith(mb, name, null, false); }

		internal static object CallWith(MonoBehaviour mb, string name, object value, bool hasValue)
		{
			MethodInfo[] ms = Methods(mb.GetType(), name);
			if (ms.Length == 0) return null;
			MethodInfo pick = null;
			foreach (MethodInfo m in ms) {
				ParameterInfo[] ps = m.GetParameters();
				if (hasValue && value != null && ps.Length == 1 && ps[0].ParameterType.IsInstanceOfType(value)) { pick = m; break; }
				if (hasValue && value == null && ps.Length == 1 && !ps[0].ParameterType.IsValueType) { pick = m; break; }
			}
			if (pick == null) pick = Array.Find(ms, m => m.GetParameters().Length == 0);
			if (pick == null) return null;
			try {
				return pick.Invoke(mb, pick.GetParameters().Length == 1 ? new object[] { value } : null);
			} catch (Exception e) {
				Report(e);
				return null;
			}
		}

		internal static bool Send(GameObject go, string name, object value)
		{
			bool any = false;
			foreach (Component c in go.components.ToArray()) {
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.destroyed || !HasMethod(mb, name)) continue;
				any = true;
				CallWith(mb, name, value, value != null);
			}
			return any;
		}

		// ---- components and activation ----
		internal static Component AddComponent(GameObject go, Type type)
		{
			if (type == typeof(Transform)) return go.transform;
			if (type.IsAbstract || type == typeof(Component) || type == typeof(Behaviour) || type == typeof(MonoBehaviour)) {
				Debug.LogError("Cannot add component of type " + type.Name);
				return null;
			}
			foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (rc.m_Type0 != null && go.GetComponents(rc.m_Type0).Length == 0) AddComponent(go, rc.m_Type0);
			Component c = (Component)Activator.CreateInstance(type, true);
			c.go = go;
			go.components.Add(c);
			MonoBehaviour mb = c as MonoBehaviour;
			// Unity leaves an unassigned serialized reference null; here a behaviour added to a
			// placeholder object gets placeholder objects for such fields.
			if (mb != null && go.placeholder) FillFields(mb);
			if (go.inScene) {
				Register(c);
				if (mb != null && go.activeInHierarchy) Wake(mb);
			}
			return c;
		}

		internal static Component AddBlank(GameObject go, Type type)
		{
			if (type.IsAbstract || type.IsInterface || type == typeof(Component) || type == typeof(Behaviour) || type == typeof(MonoBehaviour)) return null;
			return AddComponent(go, type);
		}

		static void Register(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null) { behaviours.Add(mb); pendingStart.Add(mb); }
			Rigidbody rb = c as Rigidbody;
			if (rb != null) bodies.Add(rb);
		}

		static void Wake(MonoBehaviour mb)
		{
			if (!mb.awoken) {
				mb.awoken = true;
				Call(mb, "Awake");
			}
			if (!mb.destroyed && mb.enabled && mb.go.activeInHierarchy) Call(mb, "OnEnable");
		}

		/// <summary>Missing art: null public GameObject/Component fields of a behaviour on a placeholder get placeholder children.</summary>
		static void FillFields(MonoBehaviour mb)
		{
			GameObject go = mb.go;
			if (go.placeholderDepth >= MaxPlaceholderDepth) return;
			for (Type t = mb.GetType(); t != null && t.Assembly != typeof(Object).Assembly; t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
					bool serialized = (f.IsPublic && !f.IsNotSerialized) || f.IsDefined(typeof(SerializeField), true);
					if (!serialized || f.IsInitOnly || f.IsDefined(typeof(HideInInspector), true)) continue;
					if (f.FieldType.IsArray && f.GetValue(mb) == null) {
						Type et = f.FieldType.GetElementType();
						bool asset = !(et == typeof(GameObject) || typeof(Component).IsAssignableFrom(et));
						if (!asset || (typeof(Object).IsAssignableFrom(et) && !et.IsAbstract)) {
							int length;
							if (!arrayLengths.TryGetValue(f.Name, out length)) length = PlaceholderArrayLength;
							Array arr = Array.CreateInstance(et, length);
							for (int ai = 0; ai < length; ai++) {
								if (asset) { arr.SetValue(Resources.Placeholder(f.Name + "_" + ai, et), ai); continue; }
								GameObject ph = GameObject.MakePlaceholder(f.Name + "_" + ai, go.inScene);
								ph.placeholderDepth = go.placeholderDepth + 1;
								ph.transform.SetParent(go.transform, false);
								arr.SetValue(et == typeof(GameObject) ? (object)ph : ph.GetComponent(et), ai);
							}
							f.SetValue(mb, arr);
						}
						continue;
					}
					bool isGo = f.FieldType == typeof(GameObject);
					if (!isGo && !typeof(Component).IsAssignableFrom(f.FieldType)) continue;
					if ((Object)f.GetValue(mb) != null) continue;
					if (!isGo) {
						Component up = null;
						for (Transform a = go.transform; a != null && up == null; a = a.parent) { Component[] cs = a.gameObject.GetComponents(f.FieldType); if (cs.Length > 0) up = cs[0]; }
						if (up != null && typeof(MonoBehaviour).IsAssignableFrom(f.FieldType)) { f.SetValue(mb, up); continue; }
					}
					Transform child = go.transform.FindExisting(f.Name);
					if (child == null) {
						GameObject ph = GameObject.MakePlaceholder(f.Name, go.inScene);
						ph.placeholderDepth = go.placeholderDepth + 1;
						ph.layer = go.layer;
						ph.transform.SetParent(go.transform, false);
						child = ph.transform;
					}
					object value = isGo ? (object)child.go : child.go.GetComponent(f.FieldType);
					if (value != null) f.SetValue(mb, value);
				}
			}
		}

		internal static void ActivationChanged(GameObject root, bool nowActive) { Activate(root, nowActive, true); }

		static void Activate(GameObject g, bool nowActive, bool isRoot)
		{
			if ((!isRoot && !g.activeSelfFlag) || !g.inScene || g.destroyed) return;
			foreach (Component c in g.components.ToArray()) {
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.destroyed || g.activeInHierarchy != nowActive) continue;
				if (nowActive) Wake(mb);
				else {
					StopCoroutines(mb, x => true);
					if (mb.awoken && mb.enabled) Call(mb, "OnDisable");
				}
			}
			foreach (Transform ch in g.transform.children.ToArray()) Activate(ch.go, nowActive, false);
		}

		internal static List<GameObject> Subtree(GameObject root)
		{
			List<GameObject> list = new List<GameObject>();
			Stack<GameObject> todo = new Stack<GameObject>();
			todo.Push(root);
			while (todo.Count > 0) {
				GameObject g = todo.Pop();
				list.Add(g);
				for (int i = g.transform.children.Count - 1; i >= 0; i--) todo.Push(g.transform.children[i].go);
			}
			return list;
		}

		internal static void RunStarts()
		{
			for (int round = 0; round < 10 && pendingStart.Count > 0; round++) {
				bool any = false;
				foreach (MonoBehaviour mb in pendingStart.ToArray()) {
					if (mb.destroyed || mb.started) { pendingStart.Remove(mb); continue; }
					if (!mb.awoken || !mb.isActiveAndEnabled) continue;
					pendingStart.Remove(mb);
					mb.started = true;
					any = true;
					IEnumerator e = Call(mb, "Start") as IEnumerator;
					if (e != null) StartCoroutine(mb, e, "Start");
				}
				if (!any) break;
			}
		}

		// ---- coroutines ----
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			if (routine == null) return null;
			if (owner.destroyed || owner.go == null || !owner.go.activeInHierarchy) {
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { owner = owner, methodName = name };
			c.stack.Push(routine);
			coroutines.Add(c);
			Advance(c);
			return c;
		}

		static void Advance(Coroutine c)
		{
			c.endOfFrame = c.fixedUpdate = false;
			c.waitFor = null;
			while (!c.done) {
				IEnumerator top = c.stack.Peek();
				bool moved;
				try { moved = top.MoveNext(); }
				catch (Exception e) { Report(e); c.done = true; return; }
				if (c.done) return;
				if (!moved) {
					c.stack.Pop();
					if (c.stack.Count == 0) c.done = true;
					continue;
				}
				object y = top.Current;
				IEnumerator nested = y as IEnumerator;
				if (nested != null) { c.stack.Push(nested); continue; }
				c.waitFor = y;
				c.yieldFrame = Time.frameCount;
				c.endOfFrame = y is WaitForEndOfFrame;
				c.fixedUpdate = y is WaitForFixedUpdate;
				WaitForSeconds w = y as WaitForSeconds;
				c.resumeTime = w != null ? Time.time + w.seconds : 0f;
				return;
			}
		}

		static bool Ready(Coroutine c)
		{
			object w = c.waitFor;
			Coroutine other = w as Coroutine;
			if (other != null) return other.done;
			WWW www = w as WWW;
			if (www != null) return www.isDone;
			AsyncOperation op = w as AsyncOperation;
			if (op != null) return op.isDone;
			if (Time.frameCount <= c.yieldFrame) return false;
			if (w is WaitForSeconds) return Time.time >= c.resumeTime;
			return true;
		}

		/// <summary>phase 0: after Update; 1: end of frame; 2: after each FixedUpdate.</summary>
		internal static void RunCoroutines(int phase)
		{
			foreach (Coroutine c in coroutines.ToArray()) {
				if (c.done) continue;
				if (c.owner.destroyed || !c.owner.go.activeInHierarchy) { c.done = true; continue; }
				bool go = phase == 0 ? !c.endOfFrame && !c.fixedUpdate && Ready(c) : phase == 1 ? c.endOfFrame : c.fixedUpdate;
				if (go) Advance(c);
			}
			coroutines.RemoveAll(c => c.done);
		}

		internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> match)
		{
			foreach (Coroutine c in coroutines) if (c.owner == owner && match(c)) c.done = true;
		}

		internal static void AddInvoke(MonoBehaviour owner, string method, float time, float rate)
		{
			invokes.Add(new InvokeEntry { owner = owner, method = method, time = Time.time + time, rate = rate, frame = Time.frameCount });
		}

		internal static void RunInvokes()
		{
			foreach (InvokeEntry i in invokes.ToArray()) {
				if (i.owner.destroyed) { invokes.Remove(i); continue; }
				if (Time.frameCount <= i.frame || Time.time < i.time || !invokes.Contains(i)) continue;
				if (i.rate > 0f) i.time += i.rate; else invokes.Remove(i);
				Call(i.owner, i.method);
			}
		}

		// ---- destroy ----
		internal static void Destroy(Object obj, float t)
		{
			if (obj == null) return;
			if (t > 0f) timedDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
			else if (inStep) { if (!destroyQueue.Contains(obj)) destroyQueue.Add(obj); }
			else DestroyNow(obj);
		}

		internal static void RunTimedDestroys()
		{
			foreach (KeyValuePair<Object, float> p in timedDestroys.ToArray())
				if (Time.time >= p.Value) { timedDestroys.Remove(p); Destroy(p.Key, 0f); }
		}

		internal static void FlushDestroys()
		{
			while (destroyQueue.Count > 0) {
				Object o = destroyQueue[0];
				destroyQueue.RemoveAt(0);
				DestroyNow(o);
			}
		}

		/// <summary>
		/// No objects of the new level are made: only the old roots are destroyed and
		/// OnLevelWasLoaded is sent, while Unity loads the level's own objects.
		/// </summary>
		internal static void LoadLevel(int index)
		{
			foreach (GameObject go in scene.ToArray())
				if (!go.destroyed && go.transform.parentTransform == null && !go.dontDestroy) DestroyNow(go);
			foreach (MonoBehaviour mb in behaviours.ToArray())
				if (!mb.destroyed && mb.enabled && mb.go.activeInHierarchy) CallWith(mb, "OnLevelWasLoaded", index, true);
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj == null || dying.Contains(obj)) return;
			GameObject go = obj as GameObject;
			if (go != null) { DestroyGameObject(go); return; }
			if (obj is Transform) { Debug.LogError("Destroying the transform component is not allowed."); return; }
			Component c = obj as Component;
			if (c != null) { DestroyComponent(c, true); return; }
			obj.destroyed = true;
		}

		static void DestroyGameObject(GameObject go)
		{
			dying.Add(go);
			try {
				bool wasActive = go.inScene && go.activeInHierarchy;
				foreach (Component c in go.components.ToArray()) {
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null && wasActive && mb.awoken && mb.enabled && !mb.destroyed) Call(mb, "OnDisable");
				}
				foreach (Transform ch in go.transform.children.ToArray()) DestroyGameObject(ch.go);
				foreach (Component c in go.components.ToArray()) if (!(c is Transform)) DestroyComponent(c, false);
				Transform p = go.transform.parentTransform;
				if (p != null) p.children.Remove(go.transform);
				scene.Remove(go);
				go.transform.destroyed = true;
				go.destroyed = true;
			} finally { dying.Remove(go); }
		}

		static void DestroyComponent(Component c, bool disable)
		{
			if (c.destroyed) return;
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null) {
				if (disable && mb.awoken && mb.enabled && c.go.inScene && c.go.activeInHierarchy) Call(mb, "OnDisable");
				if (mb.awoken) Call(mb, "OnDestroy");
				StopCoroutines(mb, x => true);
				invokes.RemoveAll(i => i.owner == mb);
				behaviours.Remove(mb);
				pendingStart.Remove(mb);
			}
			Rigidbody rb = c as Rigidbody;
			if (rb != null) bodies.Remove(rb);
			c.go.components.Remove(c);
			c.destroyed = true;
		}

		// ---- instantiate ----
		internal static Object Clone(Object original, bool place, Vector3 position, Quaternion rotation)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original is Component ? ((Component)original).go : null);
			if (src == null) {
				Object o = original.ShallowCopy();
				o.name = original.name + "(Clone)";
				o.AfterClone();
				return o;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject copy = CloneTree(src, null, map);
			copy.name = src.name + "(Clone)";
			copy.transform.localPosition = place ? position : src.transform.position;
			copy.transform.localRotation = place ? rotation : src.transform.rotation;
			copy.transform.localScale = src.transform.lossyScale;
			foreach (Object o in map.Values) {
				Component c = o as Component;
				if (c != null && !(c is Transform)) Remap(c, map);
			}
			foreach (GameObject g in Subtree(copy)) {
				scene.Add(g);
				foreach (Component c in g.components) Register(c);
			}
			if (copy.activeInHierarchy) ActivationChanged(copy, true);
			return map[original];
		}

		static GameObject CloneTree(GameObject src, GameObject parent, Dictionary<Object, Object> map)
		{
			GameObject g = (GameObject)src.ShallowCopy();
			g.components = new List<Component>();
			g.inScene = true;
			g.dontDestroy = false;
			map[src] = g;
			foreach (Component c in src.components) {
				if (c.destroyed) continue;
				Component cc = CloneComponent(c);
				cc.go = g;
				Transform t = cc as Transform;
				if (t != null) { t.children = new List<Transform>(); t.parentTransform = parent != null ? parent.transform : null; }
				map[c] = cc;
				g.components.Add(cc);
			}
			if (parent != null) parent.transform.children.Add(g.transform);
			foreach (Transform ch in src.transform.children) if (!ch.destroyed) CloneTree(ch.go, g, map);
			return g;
		}

		static bool IsGameType(Type t) { return t != null && t.Assembly != typeof(Object).Assembly; }

		/// <summary>Copies a component as Unity's serialization would: fields of game types that are not serialized
		/// (private reference fields, delegates) take their fresh initial values; value fields and object references are copied.</summary>
		static Component CloneComponent(Component c)
		{
			Component cc = (Component)c.ShallowCopy();
			MonoBehaviour mb = cc as MonoBehaviour;
			if (mb != null) { mb.awoken = false; mb.started = false; }
			cc.AfterClone();
			if (!IsGameType(c.GetType())) return cc;
			object fresh;
			try { fresh = Activator.CreateInstance(c.GetType(), true); } catch (Exception) { return cc; }
			for (Type t = c.GetType(); IsGameType(t); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
					Type ft = f.FieldType;
					bool serialized = (f.IsPublic && !f.IsNotSerialized) || f.IsDefined(typeof(SerializeField), true);
					// A serialized field of a plain class keeps the same instance in both copies
					// here, whereas Unity's serialization gives the clone its own copy; only array
					// and List<> fields get new instances, in Remap.
					bool keep = ft.IsValueType || ft == typeof(string) || typeof(Object).IsAssignableFrom(ft)
						|| (serialized && !typeof(Delegate).IsAssignableFrom(ft));
					if (!keep) f.SetValue(cc, f.GetValue(fresh));
				}
			return cc;
		}

		static object RemapValue(object v, Dictionary<Object, Object> map)
		{
			Object o = v as Object;
			Object n;
			return o != null && map.TryGetValue(o, out n) ? n : v;
		}

		static void Remap(Component c, Dictionary<Object, Object> map)
		{
			for (Type t = c.GetType(); IsGameType(t); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
					object v = f.GetValue(c);
					if (v == null) continue;
					Type ft = f.FieldType;
					if (v is Object) f.SetValue(c, RemapValue(v, map));
					else if (ft.IsArray && v is Array) {
						Array a = (Array)((Array)v).Clone();
						if (a.Rank == 1 && !ft.GetElementType().IsValueType)
							for (int i = 0; i < a.Length; i++) a.SetValue(RemapValue(a.GetValue(i), map), i);
						f.SetValue(c, a);
					} else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) {
						IList list = (IList)Activator.CreateInstance(ft);
						foreach (object item in (IList)v) list.Add(RemapValue(item, map));
						f.SetValue(c, list);
					}
				}
		}

		// ---- find and placeholders ----
		internal static GameObject FindGameObject(string name)
		{
			string[] parts = name.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
			if (parts.Length == 0) return null;
			bool rooted = name.StartsWith("/");
			GameObject phHit = null;
			foreach (GameObject g in scene) {
				if (g.destroyed || g.name != parts[0] || (rooted && g.transform.parentTransform != null)) continue;
				GameObject hit = Descend(g, parts, 1);
				if (hit != null && !hit.placeholder) return hit;
				if (phHit == null) phHit = hit;
			}
			if (phHit != null) return phHit;
			GameObject ph;
			if (placeholders.TryGetValue(name, out ph) && !ph.destroyed) return ph;
			// A copy is made by code (Instantiate), never held by a scene: one that was not made is missing.
			if (parts[parts.Length - 1].EndsWith("(Clone)")) return null;
			// Not found: the object belongs to a scene that is not written. Make it (or the missing part of its path).
			GameObject root = scene.Find(g => !g.destroyed && g.name == parts[0] && g.transform.parentTransform == null && g.activeSelf)
				?? scene.Find(g => !g.destroyed && g.name == parts[0] && g.transform.parentTransform == null);
			// Unity's GameObject.Find returns null for a name that is not in the scene; here such
			// a name makes a placeholder root, unless a real object of that single name exists but
			// is inactive in the hierarchy, which gives null as in Unity.
			if (root == null) {
				if (!rooted && parts.Length == 1 && scene.Exists(g => !g.destroyed && g.name == parts[0] && !g.placeholder)) return null;
				root = GameObject.MakePlaceholder(parts[0], true);
			}
			Transform cur = root.transform;
			for (int i = 1; i < parts.Length; i++) {
				Transform next = cur.FindExisting(parts[i]);
				if (next == null) {
					next = FindChild(cur, parts[i], true);
					if (next == null) return null;
				}
				else if (i == parts.Length - 1 && !next.go.placeholder && !next.go.activeSelf) return null;
				cur = next;
			}
			if (!cur.go.placeholder && !cur.go.activeInHierarchy) return null;
			placeholders[name] = cur.go;
			return cur.go;
		}

		static GameObject Descend(GameObject g, string[] parts, int i)
		{
			if (!g.activeInHierarchy) return null;
			if (i == parts.Length) return g;
			foreach (Transform ch in g.transform.children) {
				if (ch.destroyed || ch.go.name != parts[i]) continue;
				GameObject hit = Descend(ch.go, parts, i + 1);
				if (hit != null) return hit;
			}
			return null;
		}

		internal static Transform FindChild(Transform t, string path, bool create)
		{
			Transform cur = t;
			foreach (string part in path.Split('/')) {
				if (part.Length == 0) continue;
				Transform next = cur.FindExisting(part);
				if (next == null) {
					if (!create || part.EndsWith("(Clone)")) return null;
					GameObject ph = GameObject.MakePlaceholder(part, cur.go.inScene);
					ph.placeholderDepth = cur.go.placeholderDepth;
					ph.layer = cur.go.layer;
					ph.transform.SetParent(cur, false);
					next = ph.transform;
				}
				cur = next;
			}
			return cur;
		}
	}
}
