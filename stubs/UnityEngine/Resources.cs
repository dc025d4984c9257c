// Stand-in for the Unity engine (UnityEngine): Resources (prefabs as JSON, text assets, art placeholders from Assets/Resources), TextAsset and ResourceRequest.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;
using System.Text.Json;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		public string text { get; }
		internal TextAsset(string text) { this.text = text; }
	}

	public sealed class ResourceRequest : AsyncOperation
	{
		readonly Object loaded;
		internal ResourceRequest(Object loaded) : base(1) { this.loaded = loaded; }
		public Object asset => loaded;
	}

	/// <summary>
	/// Loads from &lt;AppContext.BaseDirectory&gt;/Assets/Resources (names matched ignoring case):
	/// a GameObject from &lt;path&gt;.prefab (JSON; an asset tree that never gets messages), a TextAsset
	/// from &lt;path&gt;.json, any other asked type as an empty placeholder named after the file found there.
	/// </summary>
	public static class Resources
	{
		static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);
		static string Root => Path.Combine(AppContext.BaseDirectory, "Assets", "Resources");

		public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
		internal static Object Load(string path, Type type)
		{
			bool prefab = type == typeof(Object) || type == typeof(GameObject), text = type == typeof(TextAsset);
			// Asking for Object matches only a .prefab file here, whereas Unity returns whatever
			// asset of any type the path names.
			var file = Candidates(path).FirstOrDefault(f => Path.GetExtension(f).ToLowerInvariant() switch { ".prefab" => prefab, ".json" => text, _ => !prefab && !text });
			if (file == null)
			{
				// A missing asset also logs a warning here; Unity's Resources.Load returns null
				// without one.
				Debug.LogWarning("Resources.Load: nothing at '" + path + "' for " + type.Name);
				return null;
			}
			if (!cache.TryGetValue(file, out var o) || !o)
			{
				if (prefab) o = PrefabLoader.Load(file);
				else
				{
					// Any type other than GameObject or TextAsset gets an empty instance that
					// carries only the file's name, where Unity would load the asset's real
					// contents.
					o = text ? new TextAsset(File.ReadAllText(file)) : (Object)Activator.CreateInstance(type, true);
					o.name = Path.GetFileNameWithoutExtension(file);
				}
				cache[file] = o;
			}
			return o;
		}

		/// <summary>
		/// The asset is loaded synchronously during this call, unlike Unity, where LoadAsync loads
		/// in the background.
		/// </summary>
		public static ResourceRequest LoadAsync(string path) => new ResourceRequest(Load(path, typeof(Object)));
		/// <summary>Nothing to free; done on the next frame.</summary>
		public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation(1);

		/// <summary>Files whose name without extension is the last part of the path (folders and names matched ignoring case).</summary>
		static List<string> Candidates(string path)
		{
			var dir = Root;
			var parts = path.Replace('\\', '/').Trim('/').Split('/');
			for (int i = 0; i < parts.Length - 1 && dir != null; i++)
				dir = Directory.Exists(dir) ? Directory.GetDirectories(dir).FirstOrDefault(d => Path.GetFileName(d).Equals(parts[i], StringComparison.OrdinalIgnoreCase)) : null;
			if (dir == null || !Directory.Exists(dir)) return new List<string>();
			return Directory.GetFiles(dir).Where(f => Path.GetFileNameWithoutExtension(f).Equals(parts[^1], StringComparison.OrdinalIgnoreCase)).OrderBy(f => f, StringComparer.Ordinal).ToList();
		}
	}

	/// <summary>
	/// Builds a prefab's JSON into an asset tree: {"name","tag","layer","active","position","localScale","euler",
	/// "components":[{"type":..., field or property: value}],"children":[...]}. Values: numbers, strings, bools,
	/// enum names, [x,y(,z)] vectors, [r,g,b(,a)] colours, {"ref":"child/path"}, {"res":"Resources/path"},
	/// arrays/lists of these, objects for the game's plain classes.
	/// </summary>
	internal static class PrefabLoader
	{
		static Dictionary<string, Type> types;

		internal static GameObject Load(string file)
		{
			using var doc = JsonDocument.Parse(File.ReadAllText(file));
			var pending = new List<(Component, JsonElement)>();
			var root = Build(doc.RootElement, null, 0, pending);
			foreach (var (c, json) in pending)
			{
				foreach (var p in json.EnumerateObject())
					if (p.Name != "type") SetMember(c, p.Name, p.Value, root, file);
				Engine.InitContainers(c);
			}
			return root;
		}

		static GameObject Build(JsonElement e, Transform parent, int layer, List<(Component, JsonElement)> pending)
		{
			var go = new GameObject(Str(e, "name") ?? "GameObject", true);
			if (e.TryGetProperty("layer", out var l)) layer = LayerMask.NameToLayer(l.GetString());
			go.layer = layer;
			go.tag = Str(e, "tag") ?? "Untagged";
			if (e.TryGetProperty("active", out var a)) go.selfActive = a.GetBoolean();
			if (e.TryGetProperty("position", out var p)) go.transform.localPosition = (Vector3)Convert(p, typeof(Vector3), null);
			if (e.TryGetProperty("localScale", out var s)) go.transform.localScale = (Vector3)Convert(s, typeof(Vector3), null);
			if (e.TryGetProperty("euler", out var r)) go.transform.localEulerAngles = (Vector3)Convert(r, typeof(Vector3), null);
			if (parent is not null) go.transform.SetParent(parent, false);
			if (e.TryGetProperty("components", out var comps))
				foreach (var c in comps.EnumerateArray())
				{
					var t = FindType(Str(c, "type"));
					if (t == null) { Debug.LogWarning("Prefab: unknown component type '" + Str(c, "type") + "' on " + go.name); continue; }
					// A component already added through [RequireComponent] takes the entry of its type.
					var comp = t == typeof(Transform) ? go.transform : go.components.FirstOrDefault(x => x.GetType() == t && !pending.Any(q => q.Item1 == x)) ?? go.AddComponent(t);
					pending.Add((comp, c));
				}
			if (e.TryGetProperty("children", out var children))
				foreach (var c in children.EnumerateArray()) Build(c, go.transform, layer, pending);
			return go;
		}

		static string Str(JsonElement e, string key) => e.TryGetProperty(key, out var v) && v.ValueKind == JsonValueKind.String ? v.GetString() : null;

		/// <summary>A component type by simple or full name, from the assemblies of the game's load context.</summary>
		static Type FindType(string name)
		{
			if (name == null) return null;
			if (types == null || !types.ContainsKey(name))
			{
				types = new Dictionary<string, Type>();
				foreach (var asm in AssemblyLoadContext.GetLoadContext(typeof(Component).Assembly).Assemblies)
					foreach (var t in asm.GetTypes().Where(t => typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && !t.IsGenericTypeDefinition))
					{
						types[t.FullName] = t;
						types.TryAdd(t.Name, t);
					}
			}
			return types.TryGetValue(name, out var found) ? found : null;
		}

		static void SetMember(object target, string name, JsonElement value, GameObject root, string file)
		{
			for (var k = target.GetType(); k != null; k = k.BaseType)
			{
				var flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
				if (k.GetField(name, flags) is FieldInfo f) { f.SetValue(target, Convert(value, f.FieldType, root)); return; }
				if (k.GetProperty(name, flags) is PropertyInfo p && p.CanWrite) { p.SetValue(target, Convert(value, p.PropertyType, root)); return; }
			}
			Debug.LogWarning("Prefab " + Path.GetFileName(file) + ": " + target.GetType().Name + " has no field '" + name + "'");
		}

		static object Convert(JsonElement v, Type t, GameObject root)
		{
			if (v.ValueKind == JsonValueKind.Object && v.TryGetProperty("ref", out var r))
			{
				var node = root.transform.Find(r.GetString());
				if (node is null) { Debug.LogWarning("Prefab " + root.name + ": no node '" + r.GetString() + "'"); return null; }
				return t == typeof(GameObject) ? node.gameObject : t == typeof(Transform) ? node : node.gameObject.GetComponent(t);
			}
			if (v.ValueKind == JsonValueKind.Object && v.TryGetProperty("res", out var res)) return Resources.Load(res.GetString(), t);
			if (t.IsArray || t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				var et = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
				var items = v.EnumerateArray().Select(x => Convert(x, et, root)).ToList();
				if (t.IsArray) { var arr = Array.CreateInstance(et, items.Count); for (int i = 0; i < items.Count; i++) arr.SetValue(items[i], i); return arr; }
				var list = (IList)Activator.CreateInstance(t);
				foreach (var x in items) list.Add(x);
				return list;
			}
			if (v.ValueKind == JsonValueKind.Array)
			{
				var n = v.EnumerateArray().Select(x => x.GetSingle()).ToArray();
				float At(int i, float d = 0) => i < n.Length ? n[i] : d;
				if (t == typeof(Vector2)) return new Vector2(At(0), At(1));
				if (t == typeof(Vector3)) return new Vector3(At(0), At(1), At(2));
				if (t == typeof(Color)) return new Color(At(0), At(1), At(2), At(3, 1));
			}
			if (t.IsEnum) return Enum.Parse(t, v.GetString());
			if (t == typeof(string)) return v.GetString();
			if (t == typeof(bool)) return v.GetBoolean();
			if (v.ValueKind == JsonValueKind.Number) return System.Convert.ChangeType(v.GetDouble(), t);
			if (v.ValueKind == JsonValueKind.Object && t.IsClass && !typeof(Object).IsAssignableFrom(t))
			{
				var o = Activator.CreateInstance(t, true);
				foreach (var p in v.EnumerateObject()) SetMember(o, p.Name, p.Value, root, root.name);
				return o;
			}
			throw new FormatException("Prefab " + root?.name + ": cannot read " + v.GetRawText() + " as " + t.Name);
		}
	}
}
