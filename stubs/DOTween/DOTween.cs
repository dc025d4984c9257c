// Stand-in for DOTween (Demigiant's tweening engine, DG.Tweening): sequences, scale and material tweens on scaled frame time.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	public delegate void TweenCallback();

	/// <summary>Creates sequences and ticks every live top-level tween once per frame.</summary>
	public static class DOTween
	{
		static readonly List<Tween> live = new List<Tween>();
		static DOTweenComponent driver;

		public static Sequence Sequence() { return new Sequence(); }

		internal static void Add(Tween tween)
		{
			if (driver == null)
			{
				var go = new GameObject("[DOTween]");
				UnityEngine.Object.DontDestroyOnLoad(go);
				driver = go.AddComponent<DOTweenComponent>();
			}
			live.Add(tween);
		}

		internal static void Tick(float dt)
		{
			foreach (Tween tween in live.ToArray())
				if (tween.active && tween.owner == null) tween.Tick(dt);
			live.RemoveAll(t => !t.active || t.owner != null);
		}
	}

	/// <summary>The hidden "[DOTween]" object's script: ticks the tweens on Time.deltaTime.</summary>
	internal sealed class DOTweenComponent : MonoBehaviour
	{
		void Update() { DOTween.Tick(Time.deltaTime); }
	}

	/// <summary>
	/// Starts when created and plays its duration (times its loops, -1 = endless) unless it is
	/// appended to a sequence, which then drives it.
	/// </summary>
	public abstract class Tween
	{
		internal const float Eps = 1e-4f;
		internal bool active = true;
		internal Sequence owner;
		internal int loops = 1;
		int doneLoops;
		float pos;
		bool started;

		protected Tween() { DOTween.Add(this); }

		internal abstract float Duration { get; }

		/// <summary>Plays the span from → to of one loop (from &lt; 0: from the very start).</summary>
		internal abstract void Apply(float from, float to);

		internal void Tick(float dt)
		{
			float d = Duration, from = started ? pos : -1f, to = pos + dt;
			started = true;
			while (active)
			{
				if (to < d - Eps) { pos = to; Apply(from, to); return; }
				pos = d;
				Apply(from, d);
				if (d <= 0f || loops > 0 && ++doneLoops >= loops) { active = false; return; }
				to -= d;
				from = -1f;
				pos = 0f;
			}
		}

		/// <summary>Stops for good, where it is (the game never asks to complete it first).</summary>
		public void Kill(bool complete = false) { active = false; }
	}

	/// <summary>Moves one value from where it is when the tween begins to its end value, linearly.</summary>
	public class Tweener : Tween
	{
		readonly UnityEngine.Object target;
		readonly float duration;
		readonly Func<Action<float>> begin;
		Action<float> setter;

		internal Tweener(UnityEngine.Object target, float duration, Func<Action<float>> begin)
		{
			this.target = target;
			this.duration = duration;
			this.begin = begin;
		}

		internal override float Duration { get { return duration; } }

		internal override void Apply(float from, float to)
		{
			if (target == null) { active = false; return; }
			if (setter == null) setter = begin();
			setter(duration > 0f ? Mathf.Clamp01(to / duration) : 1f);
		}
	}

	/// <summary>Tweens, intervals and callbacks played one after another.</summary>
	public class Sequence : Tween
	{
		readonly List<(float at, Tween tween, TweenCallback callback)> items = new List<(float, Tween, TweenCallback)>();
		float duration;

		internal override float Duration { get { return duration; } }

		public Sequence Append(Tween tween)
		{
			tween.owner = this;
			items.Add((duration, tween, null));
			duration += tween.Duration;
			return this;
		}

		public Sequence AppendInterval(float interval)
		{
			duration += interval;
			return this;
		}

		public Sequence AppendCallback(TweenCallback callback)
		{
			items.Add((duration, null, callback));
			return this;
		}

		internal override void Apply(float from, float to)
		{
			foreach (var (at, tween, callback) in items)
			{
				if (!active) return;
				if (callback != null)
				{
					if (from + Eps < at && at <= to + Eps) callback();
				}
				else if (tween.active && to + Eps >= at && from - at < tween.Duration)
					tween.Apply(from - at, to - at);
			}
		}
	}

	public static class TweenSettingsExtensions
	{
		/// <summary>Plays the tween loops times; -1 loops forever.</summary>
		public static T SetLoops<T>(this T tween, int loops) where T : Tween
		{
			tween.loops = loops < 0 ? -1 : Math.Max(1, loops);
			return tween;
		}
	}

	public static class ShortcutExtensions
	{
		/// <summary>Scales uniformly to endValue.</summary>
		public static Tweener DOScale(this Transform target, float endValue, float duration)
		{
			return new Tweener(target, duration, () =>
			{
				Vector3 a = target.localScale, b = new Vector3(endValue, endValue, endValue);
				return f => target.localScale = a + (b - a) * f;
			});
		}

		/// <summary>Tweens the material's float property to endValue.</summary>
		public static Tweener DOFloat(this Material target, float endValue, string property, float duration)
		{
			return new Tweener(target, duration, () =>
			{
				float a = target.GetFloat(property);
				return f => target.SetFloat(property, a + (endValue - a) * f);
			});
		}
	}
}
