using UnityEngine;

namespace player.Util.ngui
{
	/// <summary>
	/// Tween shortcuts for NGUI objects: each adds (or reuses) the tween component, restarts it from
	/// its start value and plays it forward.
	/// </summary>
	public static class NguiExtensions
	{
		/// <summary>
		/// What happens to the object when its tween finishes.
		/// </summary>
		public enum DeActiveType
		{
			UnActive
		}

		public static TweenScale AddScaleTween(this GameObject go, float from, float to, float duration, UITweener.Style style, bool ignoreTimeScale, EventDelegate.Callback onFinished)
		{
			TweenScale tween = Prepare<TweenScale>(go, duration, style, onFinished);
			tween.ignoreTimeScale = ignoreTimeScale;
			tween.from = Vector3.one * from;
			tween.to = Vector3.one * to;
			return Play(tween);
		}

		public static TweenAlpha AddTweenAlpha(this GameObject go, float from, float to, float duration, UITweener.Style style)
		{
			TweenAlpha tween = Prepare<TweenAlpha>(go, duration, style, null);
			tween.from = from;
			tween.to = to;
			return Play(tween);
		}

		/// <summary>
		/// Shows the anchored object and moves its relativeOffset from one value to another.
		/// </summary>
		public static TweenAnchorOffset AnchorTween(this UIAnchor anchor, Vector2 from, Vector2 to, float duration, EventDelegate.Callback onFinished, DeActiveType deActive, bool ignoreTimeScale, UITweener.Style style)
		{
			GameObject go = anchor.gameObject;
			go.SetActive(true);
			TweenAnchorOffset tween = Prepare<TweenAnchorOffset>(go, duration, style, onFinished);
			tween.ignoreTimeScale = ignoreTimeScale;
			tween.from = from;
			tween.to = to;
			if (deActive == DeActiveType.UnActive)
			{
				EventDelegate.Add(tween.onFinished, () => go.SetActive(false));
			}
			return Play(tween);
		}

		/// <summary>
		/// Sets the anchor's relative offset and places the object there at once.
		/// </summary>
		public static void RePosition(this UIAnchor anchor, Vector2 relativeOffset)
		{
			anchor.relativeOffset = relativeOffset;
			anchor.rePosition();
		}

		private static T Prepare<T>(GameObject go, float duration, UITweener.Style style, EventDelegate.Callback onFinished) where T : UITweener
		{
			T tween = NGUITools.AddMissingComponent<T>(go);
			tween.duration = duration;
			tween.style = style;
			tween.onFinished.Clear();
			if (onFinished != null)
			{
				EventDelegate.Add(tween.onFinished, onFinished);
			}
			return tween;
		}

		private static T Play<T>(T tween) where T : UITweener
		{
			tween.PlayForward();
			tween.ResetToBeginning();
			return tween;
		}
	}

	/// <summary>
	/// Tweens a UIAnchor's relativeOffset.
	/// </summary>
	public class TweenAnchorOffset : UITweener
	{
		public Vector2 from;
		public Vector2 to;

		protected override void OnUpdate(float factor, bool isFinished)
		{
			GetComponent<UIAnchor>().relativeOffset = from + (to - from) * factor;
		}
	}
}
