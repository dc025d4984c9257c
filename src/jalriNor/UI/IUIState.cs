/*
 * Contract for one navigable UI state. It has a key, a prepare step, a link to the previous state
 * and an availability flag. It also has four transitions, push in, push out, pop in and pop out,
 * each taking another state, start and finish callbacks, and messages.
 */
using System;


namespace jalriNor.UI
{
    public interface IUIState
    {
        void Prepare();

        IUIState LastState { get; set; }

        //是否可被推送
        bool IsAvailable { get; set; }

        string Key();

        void PushIn(IUIState state, Action onStart, Action onFinish, params object[] messages);

        void PushOut(IUIState state, Action onStart, Action onFinish, params object[] messages);

        void PopIn(IUIState state, Action onStart, Action onFinish, params object[] messages);

        void PopOut(IUIState state, Action onStart, Action onFinish, params object[] messages);
    }
}
