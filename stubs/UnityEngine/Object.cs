// Stand-in for the Unity engine (UnityEngine): Object, GameObject, Component, Behaviour, MonoBehaviour and Transform (the scene tree).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>Base of every engine object. A destroyed object compares equal to null, like in Unity.</summary>
	public class Object
	{
		static int nextId;
		int id = ++nextId;
		internal bool destroyed;
		string objName = "";

		public virtual string name { get => objName; set => objName = value; }
		public HideFlags hideFlags { get; set; }
		public override string ToString() => name + " (" + GetType().FullName + ")";
		public override bool Equals(object other) => other is Object o ? this == o : other is null && destroyed;
		public override int GetHashCode() => id;

		internal static bool Alive(Object o) => o is not null && !o.destroyed;
		public static bool operator ==(Object a, Object b) => Alive(a) ? Alive(b) && ReferenceEquals(a, b) : !Alive(b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => Alive(o);

		public static Object Instantiate(Object original) => Engine.Instantiate(original, null, null);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Engine.Instantiate(original, position, rotation);

		/// <summary>Destroyed at the end of the frame.</summary>
		public static void Destroy(Object obj) => Engine.Destroy(obj);
		public static void DestroyImmediate(Object obj) => Engine.DestroyNow(obj);
		/// <summary>The first component of the type on an active scene object (assets not searched).</summary>
		public static T FindObjectOfType<T>() where T : Object => Engine.SceneObjects().SelectMany(g => g.components).OfType<T>().FirstOrDefault(c => !c.destroyed);
		/// <summary>The game keeps whole objects (never single components) across scene loads.</summary>
		public static void DontDestroyOnLoad(Object target) => ((GameObject)target).dontDestroy = true;
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		/// <summary>Loaded from Resources (or not yet brought to life by Instantiate): never gets messages.</summary>
		internal bool asset, dontDestroy, selfActive = true;
		/// <summary>
		/// Any int is stored here, while Unity rejects a layer outside 0 to 31 with an error.
		/// </summary>
		public int layer { get; set; }
		/// <summary>
		/// Any string is accepted here, while Unity throws when the tag is not defined in the
		/// project's tag list.
		/// </summary>
		public string tag { get; set; } = "Untagged";
		public Transform transform { get; }

		public GameObject(string name) : this(name, false) { Engine.roots.Add(this); }
		internal GameObject(string name, bool asset)
		{
			this.name = name;
			this.asset = asset;
			transform = new Transform();
			transform.gameObject = this;
			this.components.Add(transform);
		}

		public GameObject gameObject => this;
		public bool activeSelf => selfActive;
		public bool activeInHierarchy => selfActive && (transform.parentT is null || transform.parentT.gameObject.activeInHierarchy);
		public void SetActive(bool value)
		{
			if (selfActive == value) return;
			selfActive = value;
			Engine.Refresh(this);
		}
		public bool active { get => activeInHierarchy; set => SetActive(value); }
		public void SetActiveRecursively(bool state)
		{
			foreach (var t in Engine.Tree(transform)) t.gameObject.selfActive = state;
			Engine.Refresh(this);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type componentType)
		{
			foreach (RequireComponent r in componentType.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.m_Type0) is null) AddComponent(r.m_Type0);
			var c = (Component)Activator.CreateInstance(componentType, true);
			c.gameObject = this;
			components.Add(c);
			Engine.InitContainers(c);
			if (!asset) Engine.Live(c);
			return c;
		}

		public Component GetComponent(Type type)
		{
			foreach (var c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T GetComponent<T>() => GetComponent(typeof(T)) is T t ? t : default;
		public T[] GetComponents<T>() => components.Where(c => !c.destroyed).OfType<T>().ToArray();
		public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
		/// <summary>Depth first, this object included; without includeInactive only objects active in the hierarchy.</summary>
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => Engine.Tree(transform, includeInactive).SelectMany(t => t.gameObject.GetComponents<T>()).ToArray();

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => Engine.SendMessage(this, methodName, value, options);

		/// <summary>The first active object with that name.</summary>
		public static GameObject Find(string name) => Engine.SceneObjects().FirstOrDefault(g => g.name == name);
		/// <summary>
		/// A tag that is not defined gives null in this stub, unlike Unity, which throws. A defined
		/// tag that no active object carries gives null in both.
		/// </summary>
		public static GameObject FindWithTag(string tag) => Engine.SceneObjects().FirstOrDefault(g => g.tag == tag);
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T[] GetComponents<T>() => gameObject.GetComponents<T>();
		public T GetComponentInChildren<T>(bool includeInactive = false) => gameObject.GetComponentInChildren<T>(includeInactive);
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
		/// <summary>
		/// Every object up the parent chain is searched, active or not, while Unity's
		/// GetComponentInParent without includeInactive skips inactive objects.
		/// </summary>
		public T GetComponentInParent<T>() { for (var t = transform; t != null; t = t.parent) if (t.GetComponent<T>() is T c) return c; return default; }
	}

	public class Behaviour : Component
	{
		internal bool isEnabled = true;
		public bool enabled
		{
			get => isEnabled;
			set { if (isEnabled == value) return; isEnabled = value; if (this is MonoBehaviour mb) Engine.Sync(mb); }
		}
		public bool isActiveAndEnabled => isEnabled && gameObject.activeInHierarchy;
	}

	/// <summary>
	/// Script base. The engine calls Awake, OnEnable, Start, Update, LateUpdate, OnDisable and OnDestroy
	/// by reflection (the most derived declaration wins).
	/// </summary>
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, running, started;
		internal readonly List<Coroutine> routines = new List<Coroutine>();

		/// <summary>Runs the first step now; refused (null) when the object is inactive, like Unity.</summary>
		public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
	}

	/// <summary>Position, rotation and scale relative to the parent; world values computed through the parent chain.</summary>
	public class Transform : Component
	{
		internal Transform parentT;
		internal readonly List<Transform> children = new List<Transform>();
		Vector3 lp, ls = Vector3.one;
		Quaternion lr = Quaternion.identity;

		public Vector3 localPosition { get => lp; set => lp = value; }
		public Quaternion localRotation { get => lr; set => lr = value; }
		public Vector3 localScale { get => ls; set => ls = value; }
		public Vector3 localEulerAngles { get => lr.eulerAngles; set => lr = Quaternion.Euler(value); }
		public Vector3 position
		{
			get => parentT is null ? lp : parentT.TransformPoint(lp);
			set => lp = parentT is null ? value : parentT.InverseTransformPoint(value);
		}
		public Quaternion rotation
		{
			get => parentT is null ? lr : parentT.rotation * lr;
			set => lr = parentT is null ? value : Quaternion.Inverse(parentT.rotation) * value;
		}
		public Vector3 eulerAngles { set => rotation = Quaternion.Euler(value); }
		public Vector3 lossyScale => parentT is null ? ls : Vector3.Scale(parentT.lossyScale, ls);
		public Vector3 right => rotation * Vector3.right;
		public Vector3 up => rotation * Vector3.up;

		public Vector3 TransformPoint(Vector3 p)
		{
			var v = lr * Vector3.Scale(ls, p) + lp;
			return parentT is null ? v : parentT.TransformPoint(v);
		}
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			var v = Quaternion.Inverse(lr) * ((parentT is null ? p : parentT.InverseTransformPoint(p)) - lp);
			return new Vector3(Div(v.x, ls.x), Div(v.y, ls.y), Div(v.z, ls.z));
		}
		static float Div(float a, float b) => b == 0 ? 0 : a / b;
		/// <summary>Moves along the object's own axes.</summary>
		public void Translate(float x, float y, float z) => position += rotation * new Vector3(x, y, z);

		public Transform parent { get => parentT; set => SetParent(value, true); }
		public void SetParent(Transform p) => SetParent(p, true);
		public void SetParent(Transform p, bool worldPositionStays)
		{
			Vector3 wp = position, wsc = lossyScale;
			Quaternion wr = rotation;
			if (parentT is not null) parentT.children.Remove(this); else Engine.roots.Remove(gameObject);
			parentT = p;
			if (p is not null) p.children.Add(this); else if (!gameObject.asset) Engine.roots.Add(gameObject);
			if (worldPositionStays)
			{
				position = wp;
				rotation = wr;
				var ps = p is null ? Vector3.one : p.lossyScale;
				ls = new Vector3(Div(wsc.x, ps.x), Div(wsc.y, ps.y), Div(wsc.z, ps.z));
			}
			Engine.Refresh(gameObject);
		}
		public Transform root { get { var t = this; while (t.parentT is not null) t = t.parentT; return t; } }
		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
		/// <summary>Child by name or by path "a/b/c"; inactive children included.</summary>
		public Transform Find(string n)
		{
			var t = this;
			foreach (var part in n.Split('/'))
			{
				if (part.Length == 0) continue;
				t = t.children.FirstOrDefault(c => c.gameObject.name == part);
				if (t is null) return null;
			}
			return t;
		}
		public Transform FindChild(string n) => Find(n);
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}

	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }
	public enum HideFlags { HideAndDontSave = 61 }
}
