// Stand-in for NGUI (Tasharen's UI kit): stretch, anchor, table and scroll view layout in virtual pixels.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the values set on it. Its style stays NGUI's default None (nothing in the game sets
/// another), with which NGUI resizes nothing either.
/// </summary>
public class UIStretch : MonoBehaviour
{
	public Camera uiCamera;
	public GameObject container;
	public Vector2 relativeSize = Vector2.one;

	public void Resize() { }
}

/// <summary>
/// Places its object at the centre of the screen (NGUI's default side and container, the only ones
/// the game uses) plus relativeOffset of the screen's size.
/// </summary>
public class UIAnchor : MonoBehaviour
{
	public Camera uiCamera;
	public Vector2 relativeOffset;

	void Update() { rePosition(); }

	public void rePosition()
	{
		transform.localPosition = new Vector3(relativeOffset.x * Screen.width, relativeOffset.y * Screen.height, transform.localPosition.z);
	}
}

/// <summary>Lays out its active children in one row (NGUI's default of no column limit), each cell
/// as wide as the widest child widget.</summary>
public class UITable : MonoBehaviour
{
	void Start() { Reposition(); }

	public void Reposition()
	{
		var kids = new List<Transform>();
		float w = 0f;
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform kid = transform.GetChild(i);
			if (!kid.gameObject.activeSelf) continue;
			kids.Add(kid);
			var widget = kid.GetComponent<UIWidget>();
			if (widget != null && widget.width > w) w = widget.width;
		}
		for (int i = 0; i < kids.Count; i++) kids[i].localPosition = new Vector3(i * w, 0f, kids[i].localPosition.z);
	}
}

/// <summary>Content that drags move sideways (NGUI's default horizontal movement) while the component is enabled.</summary>
public class UIScrollView : MonoBehaviour
{
	public void MoveRelative(Vector3 relative) { transform.localPosition += new Vector3(relative.x, 0f, 0f); }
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
