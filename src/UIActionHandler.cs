using jalriNor.UI;
using UnityEngine;

/// <summary>
/// Hub every UI action passes through (NGUIClick reports clicks and presses here), so listeners
/// such as UISoundHandler can react to any button. Survives scene loads.
/// </summary>
public class UIActionHandler : Song.Unity.SingletonScript<UIActionHandler>
{
	public delegate bool OnHandleAction(UIAction uiAction, string actionValue, UIEvent uiEvent);

	public delegate void OnPressed(GameObject go, bool pressed);

	public event OnHandleAction onHandleAction;

	public event OnPressed onPressed;

	public override void Awake()
	{
		base.Awake();
		DontDestroyOnLoad(gameObject);
	}

	/// <summary>
	/// Reports a click on go as a custom action named after it.
	/// </summary>
	public void HandleAction(GameObject go)
	{
		if (onHandleAction != null)
		{
			onHandleAction(UIAction.Custom, go.name, new UIEvent(go));
		}
	}

	public void Pressed(GameObject go, bool pressed)
	{
		if (onPressed != null)
		{
			onPressed(go, pressed);
		}
	}
}
