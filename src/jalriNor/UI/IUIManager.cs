/*
 * Contract for a UI state navigator with a current state, a lock flag and lookup by key. Next and
 * Last each come in three forms: by key with messages; by key with four callbacks and a parallel
 * flag; or by IUIState, where the callbacks are optional and isParallel defaults to true. The
 * callbacks pair onLastStart and onLastFinish with onStart and onFinish.
 */
using jalriNor.Devs;
using System;
using UnityEngine;

namespace jalriNor.UI
{
    public interface IUIManager
    {
        bool IsLocked { get; set; }

        IUIState CurrentState { get; set; }

        string CurrentStateKey { get; }

        IUIState GetState(string key);

        void Next(string key, params object[] messages);

        void Next(string key, Action onLastStart, Action onLastFinish, Action onStart, Action onFinish,
            bool isParallel, params object[] messages);

        void Next(IUIState uiState, Action onLastStart = null, Action onLastFinish = null, Action onStart = null,
            Action onFinish = null, bool isParallel = true, params object[] messages);

        void Last(string key = null, params object[] messages);

        void Last(string key, Action onLastStart, Action onLastFinish, Action onStart, Action onFinish,
            bool isParallel, params object[] messages);

        void Last(IUIState uiState, Action onLastStart = null, Action onLastFinish = null, Action onStart = null,
            Action onFinish = null, bool isParallel = true, params object[] messages);
    }
}
