using System;

namespace sd.util.time
{
	public static class TimeHelper
	{
		/// <summary>
		/// Seconds since 1970-01-01 UTC (Java's epoch) as local time.
		/// </summary>
		public static DateTime JavaUtcSecondToLocalDateTime(long utcSecond)
		{
			return DateTimeOffset.FromUnixTimeSeconds(utcSecond).LocalDateTime;
		}
	}
}
