namespace Song.Debug
{
	/// <summary>
	/// The game's log front end; writes through Unity's Debug.
	/// </summary>
	public static class Debuger
	{
		public static void Log(object message)
		{
			UnityEngine.Debug.Log(message);
		}

		public static void LogError(object message)
		{
			UnityEngine.Debug.LogError(message);
		}
	}
}
