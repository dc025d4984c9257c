// Stand-in for NGUI (Tasharen's UI kit): stretch, anchor, table and scroll view layout in virtual pixels.
using System.Collections.Generic;
using UnityEngine;

/// <summary>Sizes its widget (or, without one, its scale) to relativeSize of the container or the screen.</summary>
public class UIStretch : MonoBehaviour
{
	public enum Style { None, Horizontal, Vertical, Both }
	public Style style = Style.None;
	public Camera uiCamera;
	public GameObject container;
	public Vector2 relativeSize = Vector2.one;

	void Update() { Resize(); }

	public void Resize()
	{
		if (style == Style.None) return;
		Vector2 size = NGUITools.AreaSize(container);
		float x = size.x * relativeSize.x, y = size.y * relativeSize.y;
		bool horizontal = style != Style.Vertical, vertical = style != Style.Horizontal;
		var widget = GetComponent<UIWidget>();
		if (widget != null)
		{
			if (horizontal) widget.width = Mathf.RoundToInt(x);
			if (vertical) widget.height = Mathf.RoundToInt(y);
			return;
		}
		Vector3 s = transform.localScale;
		transform.localScale = new Vector3(horizontal ? x : s.x, vertical ? y : s.y, s.z);
	}
}

/// <summary>Places its object at a side of the container (or screen) plus relativeOffset of its size.</summary>
public class UIAnchor : MonoBehaviour
{
	public enum Side { BottomLeft, Left, TopLeft, Top, TopRight, Right, BottomRight, Bottom, Center }
	public Side side = Side.Center;
	public Camera uiCamera;
	public GameObject container;
	public Vector2 relativeOffset = Vector2.zero;

	void Update() { rePosition(); }

	public void rePosition()
	{
		Vector2 size = NGUITools.AreaSize(container);
		float sx = side == Side.BottomLeft || side == Side.Left || side == Side.TopLeft ? -0.5f
			: side == Side.BottomRight || side == Side.Right || side == Side.TopRight ? 0.5f : 0f;
		float sy = side == Side.BottomLeft || side == Side.Bottom || side == Side.BottomRight ? -0.5f
			: side == Side.TopLeft || side == Side.Top || side == Side.TopRight ? 0.5f : 0f;
		float z = transform.localPosition.z;
		transform.localPosition = new Vector3((sx + relativeOffset.x) * size.x, (sy + relativeOffset.y) * size.y, z);
	}
}

/// <summary>Lays out its active children in cells as big as the largest child widget, row by row;
/// columns = 0 puts them all in one row.</summary>
public class UITable : MonoBehaviour
{
	public int columns;
	public Vector2 padding = Vector2.zero;

	void Start() { Reposition(); }

	public void Reposition()
	{
		var kids = new List<Transform>();
		float w = 0f, h = 0f;
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform kid = transform.GetChild(i);
			if (!kid.gameObject.activeSelf) continue;
			kids.Add(kid);
			var widget = kid.GetComponent<UIWidget>();
			if (widget != null) { w = Mathf.Max(w, widget.width); h = Mathf.Max(h, widget.height); }
		}
		for (int i = 0; i < kids.Count; i++)
		{
			int col = columns > 0 ? i % columns : i, row = columns > 0 ? i / columns : 0;
			float z = kids[i].localPosition.z;
			kids[i].localPosition = new Vector3(padding.x + col * (w + 2f * padding.x), -(padding.y + row * (h + 2f * padding.y)), z);
		}
	}
}

/// <summary>Content that drags move along its movement axis while the component is enabled.</summary>
public class UIScrollView : MonoBehaviour
{
	public enum Movement { Horizontal, Vertical, Unrestricted }
	public Movement movement = Movement.Horizontal;

	public void MoveRelative(Vector3 relative)
	{
		if (movement == Movement.Horizontal) relative.y = 0f;
		else if (movement == Movement.Vertical) relative.x = 0f;
		transform.localPosition += new Vector3(relative.x, relative.y, 0f);
	}
}

/// <summary>Passes drags on its object to the scroll view.</summary>
public class UIDragScrollView : MonoBehaviour
{
	public UIScrollView scrollView;

	void OnDrag(Vector2 delta)
	{
		if (scrollView != null && scrollView.enabled) scrollView.MoveRelative(new Vector3(delta.x, delta.y, 0f));
	}
}
