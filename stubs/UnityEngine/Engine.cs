// Engine stand-in (not Unity): the player loop. It keeps the scene's objects, runs the MonoBehaviour
// life cycle in Unity's order, SendMessage, Invoke, coroutines, 2D trigger messages, destruction,
// Instantiate's deep copy and scene loading through the builders the player registers, on a simulated clock.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace StandIn
{
	/// <summary>
	/// Keeps the scene's objects and runs a Unity-like player loop on a simulated clock. Frame
	/// advances time and input, then calls Start on newly ready behaviours and sends 2D trigger and
	/// mouse-up messages, followed by Update, coroutines, invokes, LateUpdate, end-of-frame
	/// coroutines, queued destruction and any requested scene load, in that order. Message methods
	/// are found by reflection and cached per type, name and argument count. A shared version
	/// counter, bumped whenever objects or components come or go, decides when the cached behaviour
	/// and collider lists are rebuilt. Scenes exist only as builder actions registered by name. All
	/// state is static, so Reset must run before each fresh session.
	/// </summary>
	public static class Engine
	{
		public const float FrameTime = 1f / 30f;
		const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		static List<GameObject> objects = new List<GameObject>();
		static List<Coroutine> coroutines = new List<Coroutine>();
		static List<InvokeEntry> invokes = new List<InvokeEntry>();
		static List<KeyValuePair<float, Object>> destroyQueue = new List<KeyValuePair<float, Object>>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly List<string> sceneOrder = new List<string>();
		static readonly Dictionary<Tuple<Type, string, bool>, MethodInfo> methodCache = new Dictionary<Tuple<Type, string, bool>, MethodInfo>();
		static string pendingScene;
		static bool deferLifecycle;
		static AsyncOperation pendingAsync;

		/// <summary>While true, new GameObjects are assets (prefabs): kept out of the scene and its life cycle.</summary>
		public static bool AssetMode;
		/// <summary>Where Debug writes; the player and tests may point it elsewhere.</summary>
		public static TextWriter Output = Console.Out;
		/// <summary>Every line Debug wrote since Reset, with its level ("Log", "Warning", "Error").</summary>
		public static readonly List<string> LogLines = new List<string>();
		/// <summary>Set when the game called Application.Quit.</summary>
		public static bool QuitRequested;

		class InvokeEntry { public MonoBehaviour target; public string method; public float due; public float repeat; }

		/// <summary>Forgets every object, scene, invoke and the clock: a fresh engine.</summary>
		public static void Reset(string persistentDataPath)
		{
			foreach (var go in objects) { go.destroyed = true; foreach (var c in go.components) c.destroyed = true; }	// what the last run held is gone
			// the old world is gone: references the game kept to it (static singletons) now compare to null
			foreach (var go in objects) { go.destroyed = true; foreach (var c in go.components) c.destroyed = true; }
			objects = new List<GameObject>();
			coroutines = new List<Coroutine>();
			invokes = new List<InvokeEntry>();
			destroyQueue = new List<KeyValuePair<float, Object>>();
			touching.Clear(); collidersVersion = -1;
			scenes.Clear(); sceneOrder.Clear();
			pendingScene = null; pendingAsync = null; AssetMode = false; QuitRequested = false;
			LogLines.Clear();
			Time.Reset();
			Input.Reset();
			Resources.Reset();
			Application.persistentDataPath = persistentDataPath;
			Application.loadedLevelName = "";
			PlayerPrefs.Reset();
			UnityEngine.Random.Reset();
		}

		public static void RegisterScene(string name, Action build) { scenes[name] = build; if (!sceneOrder.Contains(name)) sceneOrder.Add(name); }
		public static string SceneName(int index) { return index >= 0 && index < sceneOrder.Count ? sceneOrder[index] : null; }
		public static int SceneIndex(string name) { return sceneOrder.IndexOf(name); }

		/// <summary>Loads a scene now, as the engine does at start-up.</summary>
		public static void LoadSceneNow(string name)
		{
			foreach (var go in objects.Where(g => g.transform.parent == null && !g.keepOnLoad && !g.isAsset).ToList()) DestroyNow(go);
			Action build;
			if (!scenes.TryGetValue(name, out build)) { Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings."); return; }
			Application.loadedLevelName = name;
			Time.levelLoadTime = Time.time;
			var before = new HashSet<GameObject>(objects);
			deferLifecycle = true;
			try { build(); }
			finally { deferLifecycle = false; }
			foreach (var root in objects.Where(g => !before.Contains(g) && g.transform.parent == null && !g.isAsset).ToList())
				if (root.activeInHierarchy) HierarchyChanged(root, false);
			foreach (var mb in Behaviours().ToList())
				if (mb.awoken) Call(mb, "OnLevelWasLoaded", SceneIndex(name));
		}

		internal static void RequestLoad(string name, AsyncOperation op)
		{
			pendingScene = name; pendingAsync = op;
		}

		// ---- registry ----
		internal static void Register(GameObject go) { objects.Add(go); version++; }
		public static IEnumerable<GameObject> SceneObjects() { return objects.Where(g => !g.destroyed && !g.isAsset).ToList(); }
		public static IEnumerable<GameObject> Roots() { return SceneObjects().Where(g => g.transform.parent == null); }
		static IEnumerable<MonoBehaviour> Behaviours() { return SceneObjects().SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(m => !m.destroyed); }

		// the behaviours of the scene, listed again only when objects or components came or went
		static int version, liveVersion = -1;
		static List<MonoBehaviour> live;
		internal static void Changed() { version++; }
		static List<MonoBehaviour> Live()
		{
			if (liveVersion != version) { live = Behaviours().ToList(); liveVersion = version; }
			return live;
		}
		static bool Has(MonoBehaviour mb, string name) { return FindMethod(mb.GetType(), name, false) != null; }

		internal static IEnumerable<Object> FindObjectsOfType(Type type)
		{
			if (typeof(GameObject).IsAssignableFrom(type)) return SceneObjects().Where(g => g.activeInHierarchy).Cast<Object>();
			return SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components).Where(c => !c.destroyed && type.IsInstanceOfType(c)).Cast<Object>();
		}

		internal static GameObject Find(string name)
		{
			if (name.Contains("/"))
			{
				var rootOnly = name.StartsWith("/");
				var parts = name.Trim('/').Split(new[] { '/' }, 2);
				foreach (var r in Roots())
				{
					if (r.name != parts[0]) continue;
					var t = parts.Length > 1 ? r.transform.Find(parts[1]) : r.transform;
					if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
				}
				if (rootOnly) return null;
				foreach (var g in SceneObjects())
				{
					if (g.name != parts[0] || !g.activeInHierarchy) continue;
					var t = parts.Length > 1 ? g.transform.Find(parts[1]) : g.transform;
					if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
				}
				return null;
			}
			foreach (var r in Roots())
				foreach (var t in r.transform.SelfAndDescendants())
					if (t.name == name && t.gameObject.activeInHierarchy) return t.gameObject;
			return null;
		}

		/// <summary>Finds an object by path from a root, active or not (for the device stand-in).</summary>
		public static GameObject FindAny(string path)
		{
			var parts = path.Trim('/').Split(new[] { '/' }, 2);
			foreach (var r in Roots().Where(r => r.name == parts[0]))
			{
				var t = parts.Length > 1 ? r.transform.Find(parts[1]) : r.transform;
				if (t != null) return t.gameObject;
			}
			return null;
		}

		// ---- components and life cycle ----
		internal static Component AddComponent(GameObject go, Type type)
		{
			if (type == typeof(Transform) || type == typeof(RectTransform)) return go.transform;
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (req.m_Type0 != null && go.GetComponent(req.m_Type0) == null && !req.m_Type0.IsAbstract) AddComponent(go, req.m_Type0);
			var c = (Component)Activator.CreateInstance(type, true);
			c.owner = go;
			go.components.Add(c);
			version++;
			var mb = c as MonoBehaviour;
			if (mb != null && go.activeInHierarchy && !deferLifecycle) Activate(mb);
			return c;
		}

		static void Activate(MonoBehaviour mb)
		{
			if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
			if (mb.destroyed || !mb.enabledFlag || mb.onEnableCalled || !mb.gameObject.activeInHierarchy) return;
			mb.onEnableCalled = true;
			Call(mb, "OnEnable");
		}

		static void Deactivate(MonoBehaviour mb)
		{
			if (!mb.onEnableCalled) return;
			mb.onEnableCalled = false;
			Call(mb, "OnDisable");
		}

		internal static void SetActive(GameObject go, bool value)
		{
			if (go.destroyed) return;
			var was = go.activeInHierarchy;
			go.activeSelfFlag = value;
			HierarchyChanged(go, was);
		}

		internal static void HierarchyChanged(GameObject go, bool wasActive)
		{
			var now = go.activeInHierarchy;
			if (now == wasActive || deferLifecycle) return;
			var all = go.transform.SelfAndDescendants().Select(t => t.gameObject).ToList();
			if (now)
			{
				foreach (var g in all)
					if (g.activeInHierarchy)
						foreach (var mb in g.components.OfType<MonoBehaviour>().ToList()) if (!mb.destroyed && g.activeInHierarchy) Activate(mb);
			}
			else
			{
				foreach (var g in all)
				{
					foreach (var mb in g.components.OfType<MonoBehaviour>().ToList()) Deactivate(mb);
					coroutines.RemoveAll(c => c.owner.gameObject == g);
				}
			}
		}

		internal static void SetEnabled(Behaviour b, bool value)
		{
			b.enabledFlag = value;
			var mb = b as MonoBehaviour;
			if (mb == null || mb.destroyed || !mb.gameObject.activeInHierarchy) return;
			if (value) Activate(mb); else Deactivate(mb);
		}

		// ---- messages ----
		public static MethodInfo FindMethod(Type type, string name, bool withArg)
		{
			var key = Tuple.Create(type, name, withArg);
			MethodInfo found;
			if (methodCache.TryGetValue(key, out found)) return found;
			for (var t = type; t != null && found == null; t = t.BaseType)
			{
				var ms = t.GetMethods(AnyInstance | BindingFlags.DeclaredOnly).Where(m => m.Name == name && !m.IsGenericMethodDefinition).ToList();
				// as Unity: an argument may be ignored by a method without parameters, never made up for one with a parameter
				found = ms.FirstOrDefault(m => m.GetParameters().Length == (withArg ? 1 : 0))
					?? (withArg ? ms.FirstOrDefault(m => m.GetParameters().Length == 0) : null);
			}
			methodCache[key] = found;
			return found;
		}

		static object Convert(object value, Type to)
		{
			if (value == null) return to.IsValueType ? Activator.CreateInstance(to) : null;
			if (to.IsInstanceOfType(value)) return value;
			if (to.IsEnum) return Enum.ToObject(to, value);
			try { return System.Convert.ChangeType(value, to); } catch { return value; }
		}

		/// <summary>Calls a message method if the component has one; true when it had.</summary>
		public static bool Call(Component c, string name, object arg = null, bool hasArg = false)
		{
			var m = FindMethod(c.GetType(), name, hasArg);
			if (m == null) return false;
			var ps = m.GetParameters();
			var args = ps.Length == 0 ? new object[0] : new[] { Convert(arg, ps[0].ParameterType) };
			object result;
			try { result = m.Invoke(c, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return true; }
			var routine = result as IEnumerator;
			if (routine != null && c is MonoBehaviour) StartCoroutine((MonoBehaviour)c, routine, name);
			return true;
		}

		internal static void SendMessage(GameObject go, string name, object arg, bool hasArg, SendMessageOptions options)
		{
			var any = false;
			foreach (var c in go.components.OfType<MonoBehaviour>().ToList())
				if (!c.destroyed && Call(c, name, arg, hasArg)) any = true;
			if (!any && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + name + " has no receiver!");
		}

		internal static void BroadcastMessage(GameObject go, string name, object arg, bool hasArg, SendMessageOptions options)
		{
			var any = false;
			foreach (var t in go.transform.SelfAndDescendants().ToList())
			{
				if (!t.gameObject.activeInHierarchy) continue;
				foreach (var c in t.gameObject.components.OfType<MonoBehaviour>().ToList())
					if (!c.destroyed && Call(c, name, arg, hasArg)) any = true;
			}
			if (!any && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("BroadcastMessage " + name + " has no receiver!");
		}

		internal static void SendMessageUpwards(GameObject go, string name, object arg, bool hasArg, SendMessageOptions options)
		{
			var any = false;
			for (var t = go.transform; t != null; t = t.parent)
				foreach (var c in t.gameObject.components.OfType<MonoBehaviour>().ToList())
					if (!c.destroyed && Call(c, name, arg, hasArg)) any = true;
			if (!any && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessageUpwards " + name + " has no receiver!");
		}

		// ---- invoke ----
		internal static void AddInvoke(MonoBehaviour mb, string name, float time, float repeat)
		{
			invokes.Add(new InvokeEntry { target = mb, method = name, due = Time.time + Math.Max(0f, time), repeat = repeat });
		}
		internal static void CancelInvoke(MonoBehaviour mb, string name) { invokes.RemoveAll(i => i.target == mb && (name == null || i.method == name)); }
		internal static bool IsInvoking(MonoBehaviour mb, string name) { return invokes.Any(i => i.target == mb && (name == null || i.method == name)); }

		static void RunInvokes()
		{
			foreach (var i in invokes.Where(i => i.due <= Time.time + 1e-4f).OrderBy(i => i.due).ToList())
			{
				if (!invokes.Contains(i)) continue;
				if ((object)i.target == null || i.target.destroyed) { invokes.Remove(i); continue; }
				if (i.repeat > 0f) i.due += i.repeat; else invokes.Remove(i);
				if (!Call(i.target, i.method)) Debug.LogError("Trying to Invoke method: " + i.target.GetType().Name + "." + i.method + " couldn't be called.");
			}
		}

		// ---- coroutines ----
		internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine, string name)
		{
			if (routine == null) return null;
			if (!mb.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
				return null;
			}
			var co = new Coroutine(mb, routine) { methodName = name };
			coroutines.Add(co);
			Step(co);
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour mb, Func<Coroutine, bool> which)
		{
			foreach (var c in coroutines.Where(c => c.owner == mb && which(c)).ToList()) { c.done = true; coroutines.Remove(c); }
		}

		static bool Ready(object w, bool endOfFrame)
		{
			if (w == null) return !endOfFrame;
			if (w is WaitForEndOfFrame) return endOfFrame;
			if (endOfFrame) return false;
			var s = w as WaitForSeconds;
			if (s != null) return Time.time + 1e-4f >= s.until;
			var r = w as WaitForSecondsRealtime;
			if (r != null) return Time.realtimeSinceStartup + 1e-4f >= r.until;
			var c = w as Coroutine;
			if (c != null) return c.done;
			var y = w as CustomYieldInstruction;
			if (y != null) return !y.keepWaiting;
			var www = w as WWW;
			if (www != null) return www.isDone;
			var op = w as AsyncOperation;
			if (op != null) return op.isDone;
			return true;
		}

		static void Step(Coroutine co)
		{
			while (co.stack.Count > 0)
			{
				var top = co.stack.Peek();
				bool moved;
				try { moved = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); co.done = true; coroutines.Remove(co); return; }
				if (co.done) return;
				if (!moved) { co.stack.Pop(); continue; }
				var cur = top.Current;
				var nested = cur as IEnumerator;
				if (nested != null) { co.stack.Push(nested); continue; }
				var ws = cur as WaitForSeconds;
				if (ws != null) ws.until = Time.time + ws.seconds;
				var wr = cur as WaitForSecondsRealtime;
				if (wr != null) wr.until = Time.realtimeSinceStartup + wr.seconds;
				co.waitingFor = cur;
				return;
			}
			co.done = true;
			coroutines.Remove(co);
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (var co in coroutines.ToList())
			{
				if (co.done || !coroutines.Contains(co)) continue;
				if (co.owner.destroyed) { co.done = true; coroutines.Remove(co); continue; }
				if (Ready(co.waitingFor, endOfFrame)) Step(co);
			}
		}

		// ---- destruction ----
		internal static void Destroy(Object obj, float t)
		{
			if ((object)obj == null) return;
			destroyQueue.Add(new KeyValuePair<float, Object>(Time.time + t, obj));
		}

		public static void DestroyNow(Object obj)
		{
			if ((object)obj == null || obj.destroyed) return;
			version++;
			var go = obj as GameObject;
			if (go == null && obj is Transform) go = ((Transform)obj).gameObject;
			if (go != null)
			{
				// as Unity: OnDisable on the whole hierarchy first, with the children still in place
				foreach (var t in go.transform.SelfAndDescendants().ToList()) foreach (var mb in t.gameObject.components.OfType<MonoBehaviour>().ToList()) Deactivate(mb);
				foreach (var child in go.transform.children.ToList()) DestroyNow(child.gameObject);
				foreach (var mb in go.components.OfType<MonoBehaviour>().ToList()) DestroyComponent(mb);
				foreach (var c in go.components.ToList()) c.destroyed = true;
				go.destroyed = true;
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				objects.Remove(go);
				return;
			}
			var comp = obj as Component;
			if (comp != null) { DestroyComponent(comp); comp.owner.components.Remove(comp); return; }
			obj.destroyed = true;
		}

		static void DestroyComponent(Component c)
		{
			if (c.destroyed) return;
			var mb = c as MonoBehaviour;
			if (mb != null)
			{
				Deactivate(mb);
				if (mb.awoken) Call(mb, "OnDestroy");
				coroutines.RemoveAll(co => co.owner == mb);
				invokes.RemoveAll(i => i.target == mb);
			}
			c.destroyed = true;
		}

		internal static void DontDestroyOnLoad(Object target)
		{
			var go = target as GameObject ?? (target as Component)?.gameObject;
			// A child object marks its root here, whereas Unity accepts only root objects (or
			// components on them) and ignores others with a warning.
			if (go != null) go.transform.root.gameObject.keepOnLoad = true;
		}

		// ---- Instantiate: a deep copy of the object, its children and its components' serialized fields ----
		internal static Object Instantiate(Object original, Vector3? pos, Quaternion? rot, Transform parent)
		{
			if ((object)original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			var srcGo = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			var wasAsset = AssetMode;
			AssetMode = false;
			var copy = CloneTree(srcGo, map, parent);
			AssetMode = wasAsset;
			copy.name = srcGo.name + "(Clone)";
			if (pos.HasValue) copy.transform.position = pos.Value;
			if (rot.HasValue) copy.transform.rotation = rot.Value;
			foreach (var pair in map) CopyFields(pair.Key, pair.Value, map);
			if (copy.activeInHierarchy) HierarchyChanged(copy, false);
			return original is GameObject ? copy : map[original];
		}

		static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map, Transform parent)
		{
			var go = new GameObject(src.name);
			go.activeSelfFlag = false;
			go.tag = src.tag; go.layer = src.layer;
			map[src] = go; map[src.transform] = go.transform;
			if (parent != null) { go.transform.parentTransform = parent; parent.children.Add(go.transform); }
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localRotation = src.transform.localRotation;
			go.transform.localScale = src.transform.localScale;
			foreach (var c in src.components)
			{
				if (c is Transform || c.destroyed) continue;
				var nc = (Component)Activator.CreateInstance(c.GetType(), true);
				nc.owner = go;
				go.components.Add(nc);
				version++;
				map[c] = nc;
			}
			foreach (var child in src.transform.children) CloneTree(child.gameObject, map, go.transform);
			go.activeSelfFlag = src.activeSelfFlag;
			return go;
		}

		static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
		{
			if (from is GameObject || from is Transform) return;
			var engineType = from.GetType().Assembly == typeof(Engine).Assembly;
			for (var t = from.GetType(); t != null && t != typeof(Component) && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (var f in t.GetFields(AnyInstance | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsLiteral || f.IsNotSerialized) continue;
					if (!engineType && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
					if (!engineType && !Serializable(f.FieldType)) continue;
					f.SetValue(to, CopyValue(f.GetValue(from), map, 0));
				}
			}
			var b = from as Behaviour;
			if (b != null) ((Behaviour)to).enabledFlag = b.enabledFlag;
		}

		static bool Serializable(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
			// Unlike Unity, which does not serialize a list or array whose elements are themselves
			// lists or arrays, this element check accepts them, so such fields are copied on
			// Instantiate.
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
			if (t.IsValueType) return t.Assembly == typeof(Engine).Assembly || t.IsSerializable;
			return t.IsSerializable && !typeof(Delegate).IsAssignableFrom(t) && !t.IsGenericType && !typeof(IDictionary).IsAssignableFrom(t);
		}

		static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
		{
			if (v == null || depth > 8) return v;
			var o = v as Object;
			if (o != null) { Object m; return map.TryGetValue(o, out m) ? m : o; }
			var type = v.GetType();
			if (type.IsPrimitive || type.IsEnum || v is string || v is Delegate) return v;
			var arr = v as Array;
			if (arr != null)
			{
				var na = Array.CreateInstance(type.GetElementType(), arr.Length);
				for (var i = 0; i < arr.Length; i++) na.SetValue(CopyValue(arr.GetValue(i), map, depth + 1), i);
				return na;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				var nl = (IList)Activator.CreateInstance(type);
				foreach (var item in (IList)v) nl.Add(CopyValue(item, map, depth + 1));
				return nl;
			}
			if (type.IsValueType || !type.IsSerializable || v is IDictionary) return v;
			var copy = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
			// Unlike Unity, which copies only the public and SerializeField fields of a nested
			// serializable class, this copies every instance field, including private and
			// NonSerialized ones. Dictionaries and anything deeper than eight levels are shared
			// with the original rather than copied.
			for (var t = type; t != null; t = t.BaseType)
				foreach (var f in t.GetFields(AnyInstance | BindingFlags.DeclaredOnly))
					f.SetValue(copy, CopyValue(f.GetValue(v), map, depth + 1));
			return copy;
		}

		// ---- the frame ----
		/// <summary>Runs one frame: Start, Update, coroutines, invokes, LateUpdate, end of frame, destruction, scene loads.</summary>
		public static void Frame()
		{
			Time.Advance();
			Input.BeginFrame();
			StartPending();
			RunTriggers();
			SendMouseUp();
			foreach (var mb in Live().Where(m => m.started && Has(mb: m, name: "Update")).ToList())
				if (!mb.destroyed && mb.isActiveAndEnabled) Call(mb, "Update");
			RunCoroutines(false);
			RunInvokes();
			foreach (var mb in Live().Where(m => m.started && Has(mb: m, name: "LateUpdate")).ToList())
				if (!mb.destroyed && mb.isActiveAndEnabled) Call(mb, "LateUpdate");
			RunCoroutines(true);
			foreach (var d in destroyQueue.Where(d => d.Key <= Time.time + 1e-4f).ToList())
			{
				destroyQueue.Remove(d);
				DestroyNow(d.Value);
			}
			Input.EndFrame();
			if (pendingScene != null)
			{
				var name = pendingScene; var op = pendingAsync;
				pendingScene = null; pendingAsync = null;
				LoadSceneNow(name);
				if (op != null) op.Complete();
			}
		}

		// ---- 2D triggers ----
		static List<Collider2D> colliders2D;
		static int collidersVersion = -1;
		static HashSet<Tuple<Collider2D, Collider2D>> touching = new HashSet<Tuple<Collider2D, Collider2D>>();

		/// <summary>As the 2D physics step reports them, once a frame: each pair of enabled 2D colliders on active objects, at least one
		/// a trigger, whose world bounds overlap (two polygons: whose shapes overlap) gets OnTriggerEnter2D on the first frame, OnTriggerStay2D while they overlap, OnTriggerExit2D when they part.</summary>
		static void RunTriggers()
		{
			if (collidersVersion != version) { colliders2D = SceneObjects().SelectMany(g => g.components.OfType<Collider2D>()).OrderBy(c => c.GetInstanceID()).ToList(); collidersVersion = version; }
			var on = colliders2D.Where(c => !c.destroyed && c.enabled && c.gameObject.activeInHierarchy).ToList();
			var box = on.Select(c => c.bounds).ToList();
			var now = new HashSet<Tuple<Collider2D, Collider2D>>();
			for (var i = 0; i < on.Count; i++)
				for (var j = i + 1; j < on.Count; j++)
				{
					Bounds a = box[i], b = box[j];
					// Unlike Unity, which reports 2D trigger messages only when at least one of
					// the two objects has a Rigidbody2D, this test needs no rigidbody. Any pair
					// other than two polygons counts as touching when their world bounds overlap,
					// so a circle collider acts as its bounding box.
					if ((on[i].isTrigger || on[j].isTrigger) && a.min.x < b.max.x && b.min.x < a.max.x && a.min.y < b.max.y && b.min.y < a.max.y && ShapesOverlap(on[i], on[j])) now.Add(Tuple.Create(on[i], on[j]));
				}
			foreach (var pair in now) Trigger(pair, touching.Contains(pair) ? "OnTriggerStay2D" : "OnTriggerEnter2D");
			foreach (var pair in touching.Where(p => !now.Contains(p)).ToList()) Trigger(pair, "OnTriggerExit2D");
			touching = now;
		}

		/// <summary>Two convex polygons overlap when no edge's normal separates them, allowing for float rounding: shapes that only touch do not.
		/// Other pairs are taken as their bounds.</summary>
		static bool ShapesOverlap(Collider2D c, Collider2D d)
		{
			if (!(c is PolygonCollider2D) || !(d is PolygonCollider2D)) return true;
			Vector2[] p = c.WorldCorners, q = d.WorldCorners;
			foreach (var s in new[] { p, q })
				for (var k = 0; k < s.Length; k++)
				{
					var e = s[(k + 1) % s.Length] - s[k];
					var n = new Vector2(-e.y, e.x).normalized;
					if (p.Max(v => Vector2.Dot(v, n)) <= q.Min(v => Vector2.Dot(v, n)) + 1e-4f || q.Max(v => Vector2.Dot(v, n)) <= p.Min(v => Vector2.Dot(v, n)) + 1e-4f) return false;
				}
			return true;
		}

		static void Trigger(Tuple<Collider2D, Collider2D> pair, string message)
		{
			SendMessage(pair.Item1.gameObject, message, pair.Item2, true, SendMessageOptions.DontRequireReceiver);
			SendMessage(pair.Item2.gameObject, message, pair.Item1, true, SendMessageOptions.DontRequireReceiver);
		}

		/// <summary>As Unity does before Update: OnMouseUp to the touched object when it has an enabled collider.</summary>
		static void SendMouseUp()
		{
			var go = Input.touchedObject;
			if (!Input.GetMouseButtonUp(0) || go == null || !go.activeInHierarchy) return;
			if (go.GetComponents<Collider>().Any(c => c.enabled) || go.GetComponents<Collider2D>().Any(c => c.enabled))
				SendMessage(go, "OnMouseUp", null, false, SendMessageOptions.DontRequireReceiver);
		}

		static void StartPending()
		{
			for (var guard = 0; guard < 16; guard++)
			{
				var pending = Live().Where(m => !m.started && m.awoken && m.isActiveAndEnabled).ToList();
				if (pending.Count == 0) return;
				foreach (var mb in pending)
				{
					if (mb.started || mb.destroyed || !mb.isActiveAndEnabled) continue;
					mb.started = true;
					Call(mb, "Start");
				}
			}
		}

		/// <summary>Runs frames for that much simulated time.</summary>
		public static void Run(float seconds)
		{
			var end = Time.realtimeSinceStartup + seconds - FrameTime / 2f;
			do Frame(); while (Time.realtimeSinceStartup < end && !QuitRequested);
		}

		internal static void Quit()
		{
			foreach (var mb in Behaviours().ToList()) Call(mb, "OnApplicationQuit");
			QuitRequested = true;
		}
	}
}
