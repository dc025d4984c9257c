namespace jalriNor.Devs
{
	/// <summary>
	/// Developer log; writes through Unity's Debug.
	/// </summary>
	public static class Logger
	{
		/// <summary>
		/// Debug-level message.
		/// </summary>
		public static void D(object message)
		{
			UnityEngine.Debug.Log(message);
		}
	}
}
