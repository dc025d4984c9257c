// Stand-in for NGUI (Tasharen's UI kit): tweens (position, scale, alpha) and the event delegates they call when finished.
using System.Collections.Generic;
using UnityEngine;

/// <summary>A parameterless callback kept in NGUI event lists such as UITweener.onFinished.</summary>
public class EventDelegate
{
	public delegate void Callback();

	readonly Callback mCallback;

	EventDelegate(Callback call) { mCallback = call; }

	public static EventDelegate Add(List<EventDelegate> list, Callback callback)
	{
		var del = new EventDelegate(callback);
		list.Add(del);
		return del;
	}

	/// <summary>Runs every delegate in the list.</summary>
	internal static void Execute(List<EventDelegate> list)
	{
		foreach (var del in list.ToArray()) del.mCallback?.Invoke();
	}
}

/// <summary>
/// Moves its factor from 0 to 1 over duration seconds while enabled, each Update, on unscaled time
/// if ignoreTimeScale, else on scaled time; at the end it disables itself and runs onFinished
/// (style Once, the only one the game uses).
/// </summary>
public abstract class UITweener : MonoBehaviour
{
	public enum Style { Once }

	public Style style = Style.Once;
	public float duration = 1f;
	public bool ignoreTimeScale = true;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	float mFactor;

	void Update()
	{
		mFactor += duration > 0f ? (ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime) / duration : 1f;
		bool finished = mFactor >= 1f - 1e-5f;
		if (finished) mFactor = 1f;
		OnUpdate(mFactor, finished);
		if (finished)
		{
			enabled = false;
			EventDelegate.Execute(onFinished);
		}
	}

	/// <summary>Applies the tweened value at factor (0 = from, 1 = to).</summary>
	protected abstract void OnUpdate(float factor, bool isFinished);

	public void PlayForward() { enabled = true; }

	/// <summary>Back to the start: the from value is applied at once.</summary>
	public void ResetToBeginning()
	{
		mFactor = 0f;
		OnUpdate(0f, false);
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float factor, bool isFinished) { transform.localPosition = from + (to - from) * factor; }
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void OnUpdate(float factor, bool isFinished) { transform.localScale = from + (to - from) * factor; }
}

/// <summary>Fades the widget on its object.</summary>
public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	protected override void OnUpdate(float factor, bool isFinished)
	{
		var widget = GetComponent<UIWidget>();
		if (widget != null) widget.color.a = from + (to - from) * factor;
	}
}
