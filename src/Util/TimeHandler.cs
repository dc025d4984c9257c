using System;
using System.Collections.Generic;
using UnityEngine;

namespace Util
{
    /// <summary>
    /// Runs scheduled time events on scaled time, each frame: the Default group, and a group per page
    /// type that pages switch on and off (Active / UnActive).
    /// </summary>
    public class TimeHandler : Song.Unity.SingletonScript<TimeHandler>
    {
        private readonly TimeGroup defaultGroup = new TimeGroup();
        private readonly Dictionary<Type, TimeGroup> groups = new Dictionary<Type, TimeGroup>();

        public TimeGroup Default
        {
            get { return defaultGroup; }
        }

        /// <summary>
        /// Switches the group of that page type on, first dropping its events if clear is set.
        /// </summary>
        public void Active(Type type, bool clear)
        {
            TimeGroup group = Group(type);
            if (clear)
            {
                group.Clear();
            }
            group.active = true;
        }

        public void UnActive(Type type)
        {
            Group(type).active = false;
        }

        private TimeGroup Group(Type type)
        {
            TimeGroup group;
            if (!groups.TryGetValue(type, out group))
            {
                group = groups[type] = new TimeGroup();
            }
            return group;
        }

        private void Update()
        {
            defaultGroup.Update();
            foreach (TimeGroup group in new List<TimeGroup>(groups.Values))
            {
                group.Update();
            }
        }
    }

    /// <summary>
    /// A list of time events updated together while active.
    /// </summary>
    public class TimeGroup
    {
        public bool active = true;

        private readonly List<ITimeEvent> events = new List<ITimeEvent>();

        /// <summary>
        /// Calls onTick(tick, count) once every interval seconds, count times, then onFinish;
        /// onCancel runs instead of onFinish if the event is cancelled first.
        /// </summary>
        public ITimeEvent Schedule(float interval, int count, Action<int, int> onTick, Action onCancel, Action onFinish)
        {
            return Add(new TimeEvent { interval = interval, count = count, onTick = onTick, onCancel = onCancel, onFinish = onFinish });
        }

        /// <summary>
        /// Calls onFrame(deltaTime) every frame until cancelled.
        /// </summary>
        public ITimeEvent ScheduleOnFrameUpdate(Action<float> onFrame)
        {
            return Add(new TimeEvent { onFrame = onFrame });
        }

        public void Clear()
        {
            events.Clear();
        }

        public void Update()
        {
            if (!active)
            {
                return;
            }
            foreach (ITimeEvent ev in events.ToArray())
            {
                ev.Update();
            }
            events.RemoveAll(ev => ev.IsCancel || ev.IsHandled);
        }

        private ITimeEvent Add(ITimeEvent ev)
        {
            events.Add(ev);
            return ev;
        }
    }

    internal class TimeEvent : ITimeEvent
    {
        public float interval;
        public int count;
        public Action<int, int> onTick;
        public Action<float> onFrame;
        public Action onCancel;
        public Action onFinish;

        private int ticks;
        private float time;

        public bool IsCancel { get; private set; }

        public bool IsHandled { get; private set; }

        public bool IsPause { get; private set; }

        public void Update()
        {
            if (IsCancel || IsHandled || IsPause)
            {
                return;
            }
            if (onFrame != null)
            {
                onFrame(Time.deltaTime);
                return;
            }
            time += Time.deltaTime;
            while (ticks < count && time >= interval && !IsCancel)
            {
                time -= interval;
                ticks++;
                if (onTick != null)
                {
                    onTick(ticks, count);
                }
            }
            if (ticks >= count && !IsCancel)
            {
                IsHandled = true;
                if (onFinish != null)
                {
                    onFinish();
                }
            }
        }

        public void Cancel()
        {
            if (!IsCancel && !IsHandled)
            {
                IsCancel = true;
                if (onCancel != null)
                {
                    onCancel();
                }
            }
        }

        public void Pause()
        {
            IsPause = true;
        }

        public void Resume()
        {
            IsPause = false;
        }
    }
}
