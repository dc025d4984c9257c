// Stand-in for the Unity engine (UnityEngine): the player loop inside the engine - scene registry, script messages, coroutines, Instantiate, Destroy, scene loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public sealed class WaitForEndOfFrame : YieldInstruction { }

	/// <summary>A running coroutine: a stack of enumerators (nested IEnumerators run inside it).</summary>
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object wait;
		internal double until;
		internal int frame;
		internal bool done;
	}

	/// <summary>Finishes after a fixed number of frames; progress rises on the way.</summary>
	public class AsyncOperation : YieldInstruction
	{
		internal int frames, elapsed;
		internal Action onDone;
		public bool isDone { get; private set; }
		public float progress { get; private set; }
		internal AsyncOperation(int frames, Action onDone = null) { this.frames = frames; this.onDone = onDone; Engine.operations.Add(this); }
		internal bool Tick()
		{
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
		static readonly List<(Object obj, double due)> pendingDestroy = new List<(Object, double)>();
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
		internal static IEnumerable<GameObject> SceneObjects(bool includeInactive = false) =>
			roots.ToArray().Where(Object.Alive).SelectMany(r => Tree(r.transform, includeInactive)).Select(t => t.gameObject);

		internal static GameObject Find(string name)
		{
			if (!name.Contains('/')) return SceneObjects().FirstOrDefault(g => g.name == name);
			var parts = name.Split('/', 2, StringSplitOptions.None);
			if (parts[0].Length == 0) parts = parts[1].Split('/', 2);
			var starts = name.StartsWith("/") ? roots.Where(r => r.activeInHierarchy) : SceneObjects();
			foreach (var g in starts.Where(g => g.name == parts[0]).ToList())
			{
				var t = parts.Length > 1 ? g.transform.Find(parts[1]) : g.transform;
				if (t is not null && t.gameObject.activeInHierarchy) return t.gameObject;
			}
			return null;
		}

		// ---- messages ----
		static readonly Dictionary<(Type, string), MethodInfo> messageCache = new Dictionary<(Type, string), MethodInfo>();
		/// <summary>The first declaration walking from the most derived type up (invoked virtually).</summary>
		static MethodInfo Message(Type type, string name, Type[] sig)
		{
			if (messageCache.TryGetValue((type, name), out var m)) return m;
			for (var k = type; m == null && k != null && k != typeof(MonoBehaviour); k = k.BaseType)
				m = k.GetMethod(name, All, null, sig, null);
			return messageCache[(type, name)] = m;
		}
		internal static object Call(MonoBehaviour mb, string name) => Invoke(mb, Message(mb.GetType(), name, Type.EmptyTypes), null);
		static object Invoke(object target, MethodInfo m, object[] args)
		{
			if (m == null) return null;
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
			catch (ArgumentException e) { Debug.LogException(e); }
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

		/// <summary>Sends a one-argument message (OnApplicationFocus) to every running script.</summary>
		internal static void Broadcast(string name, object arg)
		{
			foreach (var b in behaviours.ToArray())
				if (b.running && !b.destroyed) Invoke(b, Message(b.GetType(), name, new[] { arg.GetType() }), new[] { arg });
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
			if (!act && mb.routines.Count > 0) mb.StopAllCoroutines();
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
			var c = new Coroutine { owner = mb, routine = routine };
			c.stack.Push(routine);
			mb.routines.Add(c);
			coroutines.Add(c);
			Resume(c, false);
			return c;
		}

		static void Resume(Coroutine c, bool endOfFrame)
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
				c.wait = y;
				c.frame = Time.frameCount + (y is WaitForEndOfFrame && !endOfFrame && inFrame ? 0 : 1);
				if (y is WaitForSeconds w) c.until = Time.timeD + w.seconds;
				return;
			}
		}

		static bool Ready(Coroutine c, bool endOfFrame)
		{
			if (Time.frameCount < c.frame) return false;
			return c.wait switch
			{
				WaitForEndOfFrame _ => endOfFrame,
				WaitForSeconds _ => !endOfFrame && Time.timeD >= c.until - 1e-6,
				AsyncOperation op => !endOfFrame && op.isDone,
				Coroutine other => !endOfFrame && other.done,
				_ => !endOfFrame,
			};
		}

		internal static void Stop(Coroutine c)
		{
			c.done = true;
			c.owner.routines.Remove(c);
			coroutines.Remove(c);
		}

		static void ResumeAll(bool endOfFrame)
		{
			foreach (var c in coroutines.ToArray())
				if (!c.done && Ready(c, endOfFrame)) Resume(c, endOfFrame);
		}

		// ---- the frame ----
		static bool inFrame;
		internal static void Frame()
		{
			inFrame = true;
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
			ResumeAll(false);
			foreach (var b in behaviours.ToArray()) if (b.running && b.started && !b.destroyed) Call(b, "LateUpdate");
			ResumeAll(true);
			foreach (var p in pendingDestroy.ToArray())
				if (p.due <= Time.timeD + 1e-6 || !Object.Alive(p.obj)) { pendingDestroy.Remove(p); DestroyNow(p.obj); }
			behaviours.RemoveAll(b => b.destroyed);
			cameras.RemoveAll(c => c.destroyed);
			roots.RemoveAll(r => r.destroyed);
			inFrame = false;
		}

		// ---- destroy ----
		internal static void Destroy(Object obj, float t)
		{
			if (!Object.Alive(obj)) return;
			if (obj is GameObject g && g.asset || obj is Component c && c.gameObject.asset)
			{
				Debug.LogWarning("Destroying assets is not permitted: " + obj.name);
				return;
			}
			pendingDestroy.Add((obj, Time.timeD + t));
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
				case Transform _:
					Debug.LogError("Can't destroy Transform component of " + obj.name);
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
				mb.StopAllCoroutines();
				if (mb.running) { mb.running = false; Call(mb, "OnDisable"); }
				if (mb.awoken) Call(mb, "OnDestroy");
			}
			c.destroyed = true;
		}

		/// <summary>Scene switch: every root object without a DontDestroyOnLoad object in its tree is destroyed.</summary>
		internal static void UnloadScene()
		{
			foreach (var r in roots.ToArray())
				if (Object.Alive(r) && !Tree(r.transform).Any(t => t.gameObject.dontDestroy)) DestroyNow(r);
		}

		// ---- Instantiate ----
		internal static Object Instantiate(Object original, Transform parent, bool worldStays, Vector3? pos, Quaternion? rot)
		{
			if (!Object.Alive(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			if (original is not GameObject && original is not Component)
			{
				var o = original.CloneAsset();
				o.name = original.name + "(Clone)";
				return o;
			}
			var src = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			var copy = CopyTree(src, map);
			foreach (var kv in map)
				if (kv.Key is Component sc && sc is not Transform) CopyFields(sc, kv.Value, map);
			copy.name = src.name + "(Clone)";
			if (parent is not null) copy.transform.SetParent(parent, worldStays);
			if (pos.HasValue) { copy.transform.position = pos.Value; copy.transform.rotation = rot.Value; }
			var tree = Tree(copy.transform);
			foreach (var t in tree) t.gameObject.asset = false;
			if (copy.transform.parentT is null) roots.Add(copy);
			foreach (var t in tree)
				foreach (var c in t.gameObject.components)
					if (c is MonoBehaviour mb) behaviours.Add(mb); else if (c is Camera cam) cameras.Add(cam);
			Refresh(copy);
			return original is Component oc ? (Object)map[oc] : copy;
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

		/// <summary>
		/// Fields Unity would serialize: public or [SerializeField], not static/readonly/[NonSerialized]/delegates;
		/// plus the backing fields of auto-properties with a public getter and setter.
		/// </summary>
		internal static FieldInfo[] SerialFields(Type type)
		{
			if (fieldCache.TryGetValue(type, out var cached)) return cached;
			var list = new List<FieldInfo>();
			for (var k = type; k != null && k != typeof(object) && k != typeof(Object) && k != typeof(Component) && k != typeof(Behaviour) && k != typeof(MonoBehaviour); k = k.BaseType)
				foreach (var f in k.GetFields(All))
				{
					if (f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false) || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
					if (f.IsPublic || f.IsDefined(typeof(SerializeField), false) || IsPublicAutoProperty(f)) list.Add(f);
				}
			return fieldCache[type] = list.ToArray();
		}
		static bool IsPublicAutoProperty(FieldInfo f)
		{
			if (!f.Name.StartsWith("<") || !f.Name.EndsWith(">k__BackingField")) return false;
			var p = f.DeclaringType.GetProperty(f.Name.Substring(1, f.Name.IndexOf('>') - 1), All);
			return p?.GetMethod != null && p.GetMethod.IsPublic && p.SetMethod != null && p.SetMethod.IsPublic;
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

		static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth = 0)
		{
			foreach (var f in SerialFields(src.GetType()))
			{
				var v = CopyValue(f.GetValue(src), f.FieldType, map, depth);
				if (v != Skip) f.SetValue(dst, v);
			}
		}

		/// <summary>Copies a field value like Unity serialization; references into the copied tree are remapped.</summary>
		static object CopyValue(object v, Type t, Dictionary<Object, Object> map, int depth)
		{
			if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
			if (t.IsArray)
			{
				var et = t.GetElementType();
				var a = v as Array;
				var r = Array.CreateInstance(et, a?.Length ?? 0);
				for (int i = 0; i < r.Length; i++) { var e = CopyValue(a.GetValue(i), et, map, depth + 1); r.SetValue(e == Skip ? null : e, i); }
				return r;
			}
			if (IsList(t))
			{
				var et = t.GetGenericArguments()[0];
				var r = (IList)Activator.CreateInstance(t);
				if (v is IList l) foreach (var x in l) { var e = CopyValue(x, et, map, depth + 1); r.Add(e == Skip ? null : e); }
				return r;
			}
			if (v == null) return typeof(Object).IsAssignableFrom(t) || t == typeof(string) ? null : Skip;
			if (t.IsValueType || t == typeof(string)) return v;
			if (IsSerializableClass(v.GetType()) && depth < 8)
			{
				var r = Activator.CreateInstance(v.GetType(), true);
				CopyFields(v, r, map, depth + 1);
				return r;
			}
			return Skip;
		}
	}
}
