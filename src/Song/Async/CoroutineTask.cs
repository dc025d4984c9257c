/*
 * Wraps a Unity iterator so it can be paused, resumed and stopped while it runs on the Handler
 * singleton. Start hands an outer wrapper to StartCoroutine; that wrapper steps an inner one until
 * it ends or Stop sets the stopped flag, then clears running and raises onFinish. The inner
 * wrapper yields empty frames while paused, and it expands any yielded AbsCustomCoroutine into its
 * own iterator, so such objects act like custom yield instructions.
 */
using UnityEngine;
using System.Collections;

namespace Song.Async
{
	abstract public class AbsCustomCoroutine
	{
		abstract public IEnumerator CoroutineMethod();
	}

	public class WaitForRealSeconds : AbsCustomCoroutine
	{
		private float time;
		public WaitForRealSeconds (float time)
		{
			this.time = time;
		}
		override public IEnumerator CoroutineMethod ()
		{
			float start = Time.realtimeSinceStartup;
			// Real time is polled each frame, so the wait ignores Time.timeScale; a time of zero
			// or less ends at once without yielding.
			while (Time.realtimeSinceStartup < start + time) {
				yield return null;
			}
		}
	}
	
	public class CoroutineTask
	{
		public delegate void OnFinish (bool manual);

		public event OnFinish onFinish;
		
		private IEnumerator coroutine;
		private bool running;
		private bool paused;
		private bool stopped;
		
		public CoroutineTask (IEnumerator coroutine, bool autoStart = true)
		{
			this.coroutine = coroutine;
			if (autoStart) {
				Start ();
			}
		}
		
		public bool Running {
			get { return running; }
		}
		
		public bool Paused {
			get { return paused; }
		}
		
		public void Pause ()
		{
			paused = true;
		}
		
		public void Unpause ()
		{
			paused = false;
		}
		
		public void Start ()
		{
			if (!running) {
				running = true;
				Song.Unity.SingletonScript<Handler>.Instance.StartCoroutine (CoroutineWrapper ());
			}
		}
		
		public void Stop ()
		{
			// Only sets flags; the wrapper halts before its next step, and the finish handler then
			// receives true.
			stopped = true;
			running = false;
		}
		
		private IEnumerator CoroutineWrapper ()
		{
			// StartCoroutine runs up to the first yield at once, so this frame delay lets a caller
			// subscribe to onFinish or call Pause before the first step.
			yield return null;
			IEnumerator wrapper = CoroutineWrapper (coroutine);
			while (!stopped && wrapper.MoveNext()) {
				yield return wrapper.Current;
			}
			running = false;
			OnFinish handler = onFinish;
			if (handler != null) {
				handler (stopped);
			}
		}

		private IEnumerator CoroutineWrapper (IEnumerator wrapped)
		{
			if (null != wrapped) {
				// Paused is checked before MoveNext, so the wrapped iterator does not advance
				// until Unpause.
				while (paused || wrapped.MoveNext ()) {
					if (paused) {
						yield return null; // null means wait for a frame
					} else {
						object o = wrapped.Current;
						if (o is AbsCustomCoroutine) {
							IEnumerator enumerator = (o as AbsCustomCoroutine).CoroutineMethod ();
							// The nested iterator is wrapped too, so pausing also holds inside it
							// and an AbsCustomCoroutine it yields is expanded as well.
							IEnumerator w = CoroutineWrapper (enumerator);
							while (w.MoveNext()) {
								yield return w.Current;
							}
						} else {
							yield return o;
						}
					}
				}
			} else {
				yield return null;
			}
		}
	}
}
