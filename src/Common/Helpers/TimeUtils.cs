/*
 * Converts the timestamps that cookie stores keep into local DateTime values.
 */
using System;

namespace Common.Helpers
{
	public static class TimeUtils
	{
		static readonly DateTime UnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

		/// <summary>
		/// Seconds since 1970-01-01 UTC, as a local time.
		/// </summary>
		public static DateTime FromUInt64(ulong seconds)
		{
			return UnixEpoch.AddSeconds(seconds).ToLocalTime();
		}
	}
}
