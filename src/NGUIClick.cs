using System;
using UnityEngine;

/// <summary>
/// Sits on a tappable node and turns NGUI's OnClick / OnPress / OnDrag messages into C# events;
/// every click and press is also reported to UIActionHandler. A node of a blocked form (frozen, or
/// under an open dialogue, which covers it as on a device) takes no touch at all.
/// </summary>
public class NGUIClick : MonoBehaviour
{
	/// <summary>
	/// Payload handed to onClick, e.g. the level a list item stands for.
	/// </summary>
	public object obj;

	public event Action<GameObject, object> onClick;
	public event Action<GameObject> onOriginClick;
	public event Action<GameObject, bool> onPress;
	public event Action<GameObject, Vector2> onDrag;

	public void ClearClick()
	{
		onClick = null;
		onOriginClick = null;
	}

	private bool Blocked()
	{
		var form = GetComponentInParent<Song.Unity.UI.BaseUIForm>();
		return form != null && form.IsBlocked;
	}

	private void OnClick()
	{
		if (Blocked())
		{
			return;
		}
		Song.Unity.SingletonScript<UIActionHandler>.Instance.HandleAction(gameObject);
		if (onOriginClick != null)
		{
			onOriginClick(gameObject);
		}
		if (onClick != null)
		{
			onClick(gameObject, obj);
		}
	}

	private void OnPress(bool pressed)
	{
		if (Blocked())
		{
			return;
		}
		Song.Unity.SingletonScript<UIActionHandler>.Instance.Pressed(gameObject, pressed);
		if (onPress != null)
		{
			onPress(gameObject, pressed);
		}
	}

	private void OnDrag(Vector2 delta)
	{
		if (Blocked())
		{
			return;
		}
		if (onDrag != null)
		{
			onDrag(gameObject, delta);
		}
	}
}
