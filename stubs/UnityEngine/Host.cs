// Stand-in for the Unity engine (UnityEngine): Time (a fixed simulated frame step), Input (keys and touches fed by the host) and EngineHost, the host's side of the engine.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// The host's handle on the engine: runs frames, delivers keys and touches, collects sounds.
	/// One frame: time and input advance, async operations tick (scene loads complete), Start for new
	/// scripts, Update, coroutines, LateUpdate, pending Destroys.
	/// </summary>
	public static class EngineHost
	{
		/// <summary>Simulated length of one frame in unscaled seconds.</summary>
		public const float FrameStep = 1f / 60f;
		/// <summary>Set by Application.Quit.</summary>
		public static bool QuitRequested { get; internal set; }
		/// <summary>The live root objects of the scene in creation order, DontDestroyOnLoad ones included.</summary>
		public static IEnumerable<GameObject> SceneRoots() => Engine.roots.Where(Object.Alive).ToList();

		public static void Step(int frames = 1) { for (int i = 0; i < frames; i++) Engine.Frame(); }
		/// <summary>As many frames as the seconds take at FrameStep (unscaled).</summary>
		public static void RunSeconds(float seconds) => Step((int)Math.Ceiling(seconds / FrameStep - 1e-3));
		/// <summary>Key down on the next frame, up (GetKeyUp) the frame after.</summary>
		public static void KeyPress(KeyCode key) => Input.pressed.Add(key);
		/// <summary>A one-finger touch over three frames: Began at the screen centre, Moved by dx pixels, Ended. Queued after earlier ones.</summary>
		public static void Steer(float dx) => Input.steers.Enqueue(dx);
		/// <summary>Names of the audio clips started since the last call.</summary>
		public static List<string> TakeSounds() { var l = new List<string>(sounds); sounds.Clear(); return l; }

		static readonly List<string> sounds = new List<string>();
		internal static void RecordSound(string clip) => sounds.Add(clip);
	}

	public static class Time
	{
		internal static double timeD, unscaledD;
		static float scale = 1;
		/// <summary>Unscaled simulated time; never the wall clock.</summary>
		public static float realtimeSinceStartup => (float)unscaledD;
		public static float deltaTime { get; private set; } = EngineHost.FrameStep;
		public static float unscaledDeltaTime => EngineHost.FrameStep;
		internal static int frameCount { get; private set; }
		public static float timeScale { get => scale; set => scale = Math.Max(0, value); }

		internal static void Advance()
		{
			frameCount++;
			deltaTime = EngineHost.FrameStep * scale;
			timeD += deltaTime;
			unscaledD += EngineHost.FrameStep;
		}
	}

	public enum TouchPhase { Began, Moved, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		internal static readonly List<KeyCode> pressed = new List<KeyCode>();
		internal static readonly Queue<float> steers = new Queue<float>();
		static HashSet<KeyCode> held = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		static int touchState; // 0 none, 1 began, 2 moved, 3 ended
		static float steerDx;
		static Touch[] current = new Touch[0];
		static readonly Vector2 touchStart = new Vector2(240, 400);

		public static bool multiTouchEnabled { get; set; } = true;
		public static bool GetKeyUp(KeyCode key) => up.Contains(key);
		public static int touchCount => current.Length;
		public static Touch GetTouch(int index) => current[index];

		internal static void Advance()
		{
			up = held;
			held = new HashSet<KeyCode>(pressed);
			pressed.Clear();

			if (touchState == 3) touchState = 0;
			if (touchState == 0 && steers.Count > 0) { steerDx = steers.Dequeue(); touchState = 1; }
			else if (touchState > 0) touchState++;
			if (touchState == 0) { current = new Touch[0]; return; }
			var pos = touchState == 1 ? touchStart : touchStart + new Vector2(steerDx, 0);
			current = new[] { new Touch { position = pos, phase = touchState == 1 ? TouchPhase.Began : touchState == 2 ? TouchPhase.Moved : TouchPhase.Ended } };
		}
	}

	public enum KeyCode { Escape = 27, R = 114 }
}
