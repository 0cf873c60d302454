/*
 * Converts a UTC DateTime to whole seconds since 1970-01-01 UTC, dropping any fraction: 00:00:01.5
 * on that day gives 1.
 */
using System;

namespace TachoDataAccess.Classes
{
	public static class Helpers
	{
		private static readonly DateTime UnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

		/// <summary>
		/// Seconds since 1970-01-01 UTC.
		/// </summary>
		public static uint DateTimeUTCToUnixTimestamp(DateTime dateTimeUtc)
		{
			return (uint)(dateTimeUtc - UnixEpoch).TotalSeconds;
		}
	}
}
