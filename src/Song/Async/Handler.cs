using UnityEngine;
using System.Collections;
using System;
using Song.Unity;
using System.Collections.Generic;
namespace Song.Async
{
	public class Handler : SingletonScript<Handler>
	{
		private Dictionary<int,Action<Message>> actionDict=new Dictionary<int,Action<Message>>();
		/// <summary>
		/// Starts the coroutine wrapper.
		/// You can use paused/unpaused in the middle of coroutine
		/// Or you can just stop it temporarily and resume it.
		/// If you don't use paused/unpaused or 
		/// temporarily stop or resume the coroutine,
		/// simply use the Unity default StartCoroutine.
		/// </summary>
		/// <param name="coroutine">coroutine to wrap.</param>
		/// <returns>A CoroutineTask used to control the execution of the wrapped coroutine.
		/// 	</returns>
		public CoroutineTask StartCoroutineWrapper (IEnumerator coroutine)
		{
			return new CoroutineTask (coroutine);
		}

		/// <summary>
		/// Runs the coroutines one after another on this object; each must finish before the next
		/// starts.
		/// </summary>
		public void Handle (params IEnumerator[] coroutines)
		{
			StartCoroutine (HandleC(coroutines));
		}
		public IEnumerator HandleC (params IEnumerator[] coroutines)
		{
			for (int i = 0; i < coroutines.Length; i++) {
				IEnumerator coroutine = coroutines [i];
				while (coroutine.MoveNext()) {
					yield return coroutine.Current;
				}
			}
		}
		public void Handle(Action<Message> action)
		{
			Handle (action,null);
		}
		/// <summary>
		/// Runs the action immediately on the caller's thread; a null action throws.
		/// </summary>
		public void Handle(Action<Message> action ,Message message)
		{
			action(message);
		}

		public void HandleDelay (Action<Message> action, float time)
		{
			HandleDelay (action,null,time);
		}
		public void HandleDelay (Action<Message> action,Message message, float time)
		{
			StartCoroutine (HandleDelayC(action, message, time));
		}
		private IEnumerator HandleDelayC (Action<Message> action, Message message, float time)
		{
			// The delay uses real time, so it is not affected by Time.timeScale.
			IEnumerator coroutine = new WaitForRealSeconds (time).CoroutineMethod ();
			while (coroutine != null && coroutine.MoveNext()) {
				yield return coroutine.Current;
			}
			if (action != null) {
				// Exceptions from the action are logged as errors, so a failing delayed action
				// surfaces without stopping the handler.
				try {
					action (message);
				} catch (Exception e) {
					UnityEngine.Debug.LogException(e);
				}
			}
		}
		public void AddHandleAction(int what,Action<Message> action)
		{
			// One action per id; a second registration replaces the first.
			actionDict [what] = action;
		}
		public void RemoveHandleAction(int what)
		{
			actionDict.Remove (what);
		}
		public Action<Message> GetHandleAction(int what)
		{
			Action<Message> action;
			actionDict.TryGetValue (what, out action);
			return action;
		}
		public void ClearHandleAction()
		{
			actionDict.Clear ();
		}
		public void SendMessage(int what)
		{
			Action<Message> action = GetHandleAction (what);
			if (action != null) {
				// Without a Message object the handler receives null and must cope with it.
				action (null);
			}
		}
		public void SendMessage(Message message)
		{
			// Throws if message is null, because its id is read before the lookup.
			Action<Message> action = GetHandleAction (message.what);
			if (action != null) {
				action (message);
			}
		}
		public class Message
		{
			public int what;
			public object message;
		}
	}
}
