using System;
using sd.util.time;

namespace Song.Utils
{
	/// <summary>
	/// Server time as reported by the platform at login.
	/// </summary>
	public static class WSTimer
	{
		/// <summary>
		/// UTC seconds of the server time received this session; 0 until it arrives.
		/// </summary>
		public static long loginPlatTime;

		public static bool IsGetServerTime()
		{
			return loginPlatTime > 0;
		}

		/// <summary>
		/// True when the saved last login falls on an earlier local day than the server time (or
		/// there is none yet).
		/// </summary>
		public static bool IsFirstLoginToday()
		{
			long last = GameContext.Instance.last_login_time;
			return last <= 0 || TimeHelper.JavaUtcSecondToLocalDateTime(last).Date != TimeHelper.JavaUtcSecondToLocalDateTime(loginPlatTime).Date;
		}

		/// <summary>
		/// Formats seconds as the last `parts` of hh:mm:ss, e.g. 75 s with 2 parts is "01:15"; the
		/// first part is not wrapped (3700 s with 2 parts is "61:40"), negative counts as 0.
		/// </summary>
		public static string TickFormat(long seconds, int parts)
		{
			seconds = Math.Max(0, seconds);
			long[] sizes = { 3600, 60, 1 };
			int first = 3 - Math.Max(1, Math.Min(3, parts));
			string[] texts = new string[3 - first];
			for (int i = first; i < 3; i++)
			{
				long value = seconds / sizes[i];
				if (i > first)
				{
					value %= sizes[i - 1] / sizes[i];
				}
				texts[i - first] = value.ToString("00");
			}
			return string.Join(":", texts);
		}
	}
}
