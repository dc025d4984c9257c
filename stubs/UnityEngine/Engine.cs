// Stand-in for the Unity engine (UnityEngine): the player loop inside the engine - scene registry, script messages, coroutines, Instantiate, Destroy, scene loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public sealed class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>A running coroutine: a stack of enumerators (nested IEnumerators run inside it).</summary>
	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal double until;
		internal int frame;
		internal bool done;
	}

	/// <summary>Finishes after a fixed number of frames; progress rises on the way.</summary>
	public class AsyncOperation
	{
		internal int frames, elapsed;
		internal Action onDone;
		public bool isDone { get; private set; }
		public float progress { get; private set; }
		internal AsyncOperation(int frames, Action onDone = null) { this.frames = frames; this.onDone = onDone; Engine.operations.Add(this); }
		internal bool Tick()
		{
			// Finishes after exactly frames ticks, one per Engine.Frame, rather than after real
			// loading work as in Unity; with frames 2, progress is 0.45 after the first frame,
			// then onDone runs, progress becomes 1 and isDone is set.
			if (++elapsed < frames) { progress = 0.9f * elapsed / frames; return false; }
			onDone?.Invoke();
			progress = 1;
			isDone = true;
			return true;
		}
	}

	internal static class Engine
	{
		internal static readonly List<GameObject> roots = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Camera> cameras = new List<Camera>();
		internal static readonly List<AsyncOperation> operations = new List<AsyncOperation>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Object> pendingDestroy = new List<Object>();
		const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		// ---- scene tree ----
		/// <summary>The transform and its descendants, depth first; without includeInactive only those active in the hierarchy.</summary>
		internal static List<Transform> Tree(Transform t, bool includeInactive = true)
		{
			var list = new List<Transform>();
			if (includeInactive || t.gameObject.activeInHierarchy) Collect(t, includeInactive, list);
			return list;
		}
		static void Collect(Transform t, bool all, List<Transform> list)
		{
			list.Add(t);
			foreach (var c in t.children) if (all || c.gameObject.selfActive) Collect(c, all, list);
		}
		/// <summary>The objects active in the scene, depth first from each root.</summary>
		internal static IEnumerable<GameObject> SceneObjects() =>
			roots.ToArray().Where(Object.Alive).SelectMany(r => Tree(r.transform, false)).Select(t => t.gameObject);

		// ---- messages ----
		static readonly Dictionary<(Type, string), MethodInfo> messageCache = new Dictionary<(Type, string), MethodInfo>();
		/// <summary>The first declaration walking from the most derived type up (invoked virtually).</summary>
		static MethodInfo Message(Type type, string name)
		{
			if (messageCache.TryGetValue((type, name), out var m)) return m;
			for (var k = type; m == null && k != null && k != typeof(MonoBehaviour); k = k.BaseType)
				m = k.GetMethod(name, All, null, Type.EmptyTypes, null);
			return messageCache[(type, name)] = m;
		}
		internal static object Call(MonoBehaviour mb, string name) => Invoke(mb, Message(mb.GetType(), name), null);
		static object Invoke(object target, MethodInfo m, object[] args)
		{
			if (m == null) return null;
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
			return null;
		}

		static readonly Dictionary<(Type, string), MethodInfo[]> receiverCache = new Dictionary<(Type, string), MethodInfo[]>();
		internal static void SendMessage(GameObject go, string name, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (var mb in go.components.OfType<MonoBehaviour>().ToList())
			{
				if (mb.destroyed) continue;
				var type = mb.GetType();
				if (!receiverCache.TryGetValue((type, name), out var candidates))
				{
					var list = new List<MethodInfo>();
					for (var k = type; k != null && k != typeof(MonoBehaviour); k = k.BaseType)
						list.AddRange(k.GetMethods(All).Where(m => m.Name == name && m.GetParameters().Length <= 1));
					receiverCache[(type, name)] = candidates = list.ToArray();
				}
				var pick = value != null
					? candidates.FirstOrDefault(m => m.GetParameters().Length == 1 && m.GetParameters()[0].ParameterType.IsInstanceOfType(value)) ?? candidates.FirstOrDefault(m => m.GetParameters().Length == 0)
					: candidates.FirstOrDefault(m => m.GetParameters().Length == 0) ?? candidates.FirstOrDefault();
				if (pick == null) continue;
				received = true;
				var ps = pick.GetParameters();
				Invoke(mb, pick, ps.Length == 0 ? null : new[] { value ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) });
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + name + " has no receiver! (" + go.name + ")");
		}

		// ---- life cycle ----
		/// <summary>A component has joined the live scene.</summary>
		internal static void Live(Component c)
		{
			if (c is MonoBehaviour mb) { behaviours.Add(mb); Sync(mb); }
			else if (c is Camera cam) cameras.Add(cam);
		}

		/// <summary>Brings a script's state in line with its object: Awake once when first active, OnEnable/OnDisable on changes.</summary>
		internal static void Sync(MonoBehaviour mb)
		{
			if (mb.destroyed || mb.gameObject.asset) return;
			bool act = mb.gameObject.activeInHierarchy;
			if (act && !mb.awoken)
			{
				mb.awoken = true;
				Call(mb, "Awake");
				if (mb.destroyed) return;
				act = mb.gameObject.activeInHierarchy;
			}
			if (!act) StopAll(mb);
			bool run = act && mb.isEnabled && mb.awoken;
			if (run && !mb.running) { mb.running = true; Call(mb, "OnEnable"); }
			else if (!run && mb.running) { mb.running = false; Call(mb, "OnDisable"); }
		}

		/// <summary>Re-syncs every script under the object after its active state or parent changed.</summary>
		internal static void Refresh(GameObject go)
		{
			if (go.asset) return;
			foreach (var t in Tree(go.transform))
				foreach (var mb in t.gameObject.components.OfType<MonoBehaviour>().ToList()) Sync(mb);
		}

		// ---- coroutines ----
		internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
		{
			if (routine == null) return null;
			if (mb.destroyed || mb.gameObject.asset || !mb.gameObject.activeInHierarchy)
			{
				Debug.LogWarning("Coroutine couldn't be started because the game object '" + mb.name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { owner = mb };
			c.stack.Push(routine);
			mb.routines.Add(c);
			coroutines.Add(c);
			Resume(c);
			return c;
		}

		/// <summary>Runs the coroutine to its next yield: null waits a frame, WaitForSeconds until that much scaled time has passed.</summary>
		static void Resume(Coroutine c)
		{
			while (!c.done)
			{
				var top = c.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); Stop(c); return; }
				if (c.done) return;
				if (!more)
				{
					c.stack.Pop();
					if (c.stack.Count == 0) { Stop(c); return; }
					continue;
				}
				var y = top.Current;
				if (y is IEnumerator nested) { c.stack.Push(nested); continue; }
				c.frame = Time.frameCount + 1;
				// Any other yielded value, including an AsyncOperation or a Coroutine, waits only
				// one frame in this stub, whereas Unity waits until that operation is done or that
				// coroutine has finished.
				c.until = y is WaitForSeconds w ? Time.timeD + w.seconds : 0;
				return;
			}
		}

		static void Stop(Coroutine c)
		{
			c.done = true;
			c.owner.routines.Remove(c);
			coroutines.Remove(c);
		}
		static void StopAll(MonoBehaviour mb) { foreach (var c in mb.routines.ToList()) Stop(c); }

		// ---- the frame ----
		internal static void Frame()
		{
			Time.Advance();
			Input.Advance();
			foreach (var op in operations.ToArray()) if (op.Tick()) operations.Remove(op);
			foreach (var b in behaviours.ToArray())
				if (b.running && !b.started && !b.destroyed)
				{
					b.started = true;
					if (Call(b, "Start") is IEnumerator e) StartCoroutine(b, e);
				}
			foreach (var b in behaviours.ToArray()) if (b.running && b.started && !b.destroyed) Call(b, "Update");
			foreach (var c in coroutines.ToArray())
				if (!c.done && Time.frameCount >= c.frame && Time.timeD >= c.until - 1e-6) Resume(c);
			foreach (var b in behaviours.ToArray()) if (b.running && b.started && !b.destroyed) Call(b, "LateUpdate");
			foreach (var o in pendingDestroy.ToArray()) { pendingDestroy.Remove(o); DestroyNow(o); }
			behaviours.RemoveAll(b => b.destroyed);
			cameras.RemoveAll(c => c.destroyed);
			roots.RemoveAll(r => r.destroyed);
		}

		// ---- destroy ----
		internal static void Destroy(Object obj)
		{
			if (!Object.Alive(obj)) return;
			pendingDestroy.Add(obj);
		}

		internal static void DestroyNow(Object obj)
		{
			if (!Object.Alive(obj)) return;
			switch (obj)
			{
				case GameObject go:
					DestroyTree(go);
					if (go.transform.parentT is not null) go.transform.parentT.children.Remove(go.transform); else roots.Remove(go);
					break;
				case Component c:
					Kill(c);
					c.gameObject.components.Remove(c);
					break;
				default:
					obj.destroyed = true;
					break;
			}
		}

		static void DestroyTree(GameObject go)
		{
			foreach (var c in go.components.ToList()) if (c is MonoBehaviour && !c.destroyed) Kill(c);
			foreach (var child in go.transform.children.ToList()) if (!child.destroyed) DestroyTree(child.gameObject);
			foreach (var c in go.components) c.destroyed = true;
			go.destroyed = true;
		}

		static void Kill(Component c)
		{
			if (c is MonoBehaviour mb && !mb.gameObject.asset)
			{
				StopAll(mb);
				if (mb.running) { mb.running = false; Call(mb, "OnDisable"); }
				if (mb.awoken) Call(mb, "OnDestroy");
			}
			c.destroyed = true;
		}

		/// <summary>Scene switch: every root object without a DontDestroyOnLoad object in its tree is destroyed.</summary>
		internal static void UnloadScene()
		{
			// A root is kept if any object in its tree is marked dontDestroy, whereas Unity
			// honours DontDestroyOnLoad only for root objects and ignores it on a child.
			foreach (var r in roots.ToArray())
				if (Object.Alive(r) && !Tree(r.transform).Any(t => t.gameObject.dontDestroy)) DestroyNow(r);
		}

		// ---- Instantiate ----
		internal static Object Instantiate(Object original, Vector3? pos, Quaternion? rot)
		{
			if (!Object.Alive(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			// Only a GameObject original is accepted here; a component original makes this cast
			// throw, whereas Unity clones that component's whole object and returns the copied
			// component.
			var src = (GameObject)original;
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			var copy = CopyTree(src, map);
			foreach (var kv in map)
				if (kv.Key is Component sc && sc is not Transform) CopyFields(sc, kv.Value, map);
			copy.name = src.name + "(Clone)";
			if (pos.HasValue) { copy.transform.position = pos.Value; copy.transform.rotation = rot.Value; }
			var tree = Tree(copy.transform);
			foreach (var t in tree) t.gameObject.asset = false;
			roots.Add(copy);
			foreach (var t in tree)
				foreach (var c in t.gameObject.components)
					if (c is MonoBehaviour mb) behaviours.Add(mb); else if (c is Camera cam) cameras.Add(cam);
			Refresh(copy);
			return copy;
		}

		/// <summary>Inert copy of the objects and their components (new instances, so field initializers run).</summary>
		static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
		{
			var go = new GameObject(src.name, true) { layer = src.layer, tag = src.tag, selfActive = src.selfActive };
			map[src] = go;
			map[src.transform] = go.transform;
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localRotation = src.transform.localRotation;
			go.transform.localScale = src.transform.localScale;
			foreach (var c in src.components)
			{
				if (c is Transform || c.destroyed) continue;
				var nc = (Component)Activator.CreateInstance(c.GetType(), true);
				nc.gameObject = go;
				if (nc is Behaviour nb) nb.isEnabled = ((Behaviour)c).isEnabled;
				go.components.Add(nc);
				map[c] = nc;
			}
			foreach (var child in src.transform.children)
			{
				if (child.destroyed) continue;
				var cc = CopyTree(child.gameObject, map);
				cc.transform.parentT = go.transform;
				go.transform.children.Add(cc.transform);
			}
			return go;
		}

		// ---- serialization rules ----
		static readonly object Skip = new object();
		static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

		/// <summary>Fields Unity would serialize: public or [SerializeField], not static/readonly/[NonSerialized]/delegates.</summary>
		internal static FieldInfo[] SerialFields(Type type)
		{
			if (fieldCache.TryGetValue(type, out var cached)) return cached;
			var list = new List<FieldInfo>();
			for (var k = type; k != null && k != typeof(object) && k != typeof(Object) && k != typeof(Component) && k != typeof(Behaviour) && k != typeof(MonoBehaviour); k = k.BaseType)
				foreach (var f in k.GetFields(All))
				{
					if (f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false) || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
					if (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) list.Add(f);
				}
			return fieldCache[type] = list.ToArray();
		}
		static bool IsList(Type t) => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
		static bool IsSerializableClass(Type t) => t.IsClass && !t.IsAbstract && t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly;

		/// <summary>Null array / List fields become empty, as Unity's serialization leaves them.</summary>
		internal static void InitContainers(object target)
		{
			foreach (var f in SerialFields(target.GetType()))
				if ((f.FieldType.IsArray || IsList(f.FieldType)) && f.GetValue(target) == null)
					f.SetValue(target, f.FieldType.IsArray ? Array.CreateInstance(f.FieldType.GetElementType(), 0) : Activator.CreateInstance(f.FieldType));
		}

		static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
		{
			foreach (var f in SerialFields(src.GetType()))
			{
				var v = CopyValue(f.GetValue(src), f.FieldType, map);
				if (v != Skip) f.SetValue(dst, v);
			}
		}

		/// <summary>Copies a field value like Unity serialization; references into the copied tree are remapped.</summary>
		static object CopyValue(object v, Type t, Dictionary<Object, Object> map)
		{
			if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
			if (t.IsArray)
			{
				var et = t.GetElementType();
				var a = v as Array;
				var r = Array.CreateInstance(et, a?.Length ?? 0);
				for (int i = 0; i < r.Length; i++) { var e = CopyValue(a.GetValue(i), et, map); r.SetValue(e == Skip ? null : e, i); }
				return r;
			}
			if (IsList(t))
			{
				var et = t.GetGenericArguments()[0];
				var r = (IList)Activator.CreateInstance(t);
				if (v is IList l) foreach (var x in l) { var e = CopyValue(x, et, map); r.Add(e == Skip ? null : e); }
				return r;
			}
			if (v == null) return typeof(Object).IsAssignableFrom(t) || t == typeof(string) ? null : Skip;
			if (t.IsValueType || t == typeof(string)) return v;
			if (IsSerializableClass(v.GetType()))
			{
				var r = Activator.CreateInstance(v.GetType(), true);
				CopyFields(v, r, map);
				return r;
			}
			return Skip;
		}
	}
}
