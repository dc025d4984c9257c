// Stand-in for NGUI (Tasharen's UI kit): the host's side of it, finding UI objects, touching them and printing the screen.
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// For the host program and tests: find an active UI node by name, deliver taps, presses and
/// drags to it through UICamera as a touch would, and print the active UI.
/// </summary>
public static class NGUIHost
{
	/// <summary>The active UI-layer node with that name on the topmost panel, or null.</summary>
	public static GameObject Find(string name) { return Pick(name, false); }

	/// <summary>OnPress(true), OnPress(false), OnClick.</summary>
	public static void Tap(string name)
	{
		GameObject go = Tappable(name);
		UICamera.Notify(go, "OnPress", true);
		UICamera.Notify(go, "OnPress", false);
		UICamera.Notify(go, "OnClick", null);
	}

	/// <summary>OnPress(true), OnPress(false), without a click.</summary>
	public static void Press(string name)
	{
		GameObject go = Tappable(name);
		UICamera.Notify(go, "OnPress", true);
		UICamera.Notify(go, "OnPress", false);
	}

	/// <summary>OnPress(true), OnDrag((dx, 0)), OnPress(false).</summary>
	public static void Drag(string name, float dx)
	{
		GameObject go = Tappable(name);
		UICamera.Notify(go, "OnPress", true);
		UICamera.Notify(go, "OnDrag", new Vector2(dx, 0f));
		UICamera.Notify(go, "OnPress", false);
	}

	/// <summary>
	/// One line per active UI-layer node, indented two spaces per level below its nearest printed
	/// ancestor: `name "label text"` (line breaks as \n), `name (sprite: s)` or `name`; then
	/// `sounds: a, b` with the clips started since the last call (`sounds: -` if none).
	/// </summary>
	public static string Screen()
	{
		var sb = new StringBuilder();
		foreach (var (go, indent) in Nodes())
		{
			sb.Append(' ', indent * 2).Append(go.name);
			var label = go.GetComponent<UILabel>();
			var sprite = go.GetComponent<UISprite>();
			var slider = go.GetComponent<UISlider>();
			if (label != null) sb.Append(" \"").Append((label.text ?? "").Replace("\n", "\\n")).Append('"');
			else if (sprite != null) sb.Append(" (sprite: ").Append(sprite.spriteName).Append(')');
			else if (slider != null) sb.Append(" (value: ").Append(slider.value.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture)).Append(')');
			sb.Append('\n');
		}
		string sounds = string.Join(", ", EngineHost.TakeSounds());
		return sb.Append("sounds: ").Append(sounds.Length == 0 ? "-" : sounds).Append('\n').ToString();
	}

	static GameObject Tappable(string name)
	{
		GameObject go = Pick(name, true);
		if (go == null) throw new InvalidOperationException("no active tappable '" + name + "'");
		return go;
	}

	/// <summary>
	/// The highest nearest-panel depth wins; on a tie the last one found. "NAME#k" picks the k-th
	/// such node in screen order instead (for lists of items with one name).
	/// </summary>
	static GameObject Pick(string name, bool needCollider)
	{
		GameObject best = null;
		int bestDepth = int.MinValue, hash = name.LastIndexOf('#'), nth = 0;
		if (hash < 0 || !int.TryParse(name.Substring(hash + 1), out nth)) hash = name.Length;
		foreach (var (go, _) in Nodes())
		{
			if (go.name != name.Substring(0, hash)) continue;
			if (needCollider && go.GetComponent<BoxCollider>() == null) continue;
			if (nth > 0) { if (--nth == 0) return go; continue; }
			int depth = int.MinValue;
			for (Transform t = go.transform; t != null; t = t.parent)
			{
				var panel = t.GetComponent<UIPanel>();
				if (panel != null) { depth = panel.depth; break; }
			}
			if (best == null || depth >= bestDepth) { best = go; bestDepth = depth; }
		}
		return best;
	}

	/// <summary>Active UI-layer (and top-camera-layer) nodes under the scene roots, depth first, with their print indent.</summary>
	static IEnumerable<(GameObject, int)> Nodes()
	{
		int ui = LayerMask.NameToLayer("UI"), top = LayerMask.NameToLayer("top_camera");
		foreach (GameObject root in EngineHost.SceneRoots())
			foreach (var node in Walk(root.transform, 0, ui, top)) yield return node;
	}

	static IEnumerable<(GameObject, int)> Walk(Transform t, int indent, int ui, int top)
	{
		if (!t.gameObject.activeSelf) yield break;
		bool shown = t.gameObject.layer == ui || t.gameObject.layer == top;
		if (shown) yield return (t.gameObject, indent);
		for (int i = 0; i < t.childCount; i++)
			foreach (var node in Walk(t.GetChild(i), shown ? indent + 1 : indent, ui, top)) yield return node;
	}
}
