using System;

namespace Common
{
	/// <summary>
	/// Time helpers. Times are Unix seconds; the server's clock is the local clock plus timeGap.
	/// </summary>
	public static class Util
	{
		/// <summary>
		/// Server time minus local time, in seconds, from the last SetTimeGap.
		/// </summary>
		public static long timeGap = 0;

		private static readonly DateTime epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

		/// <summary>
		/// Local clock in Unix seconds.
		/// </summary>
		public static long GetCurTime()
		{
			return (long)(DateTime.UtcNow - epoch).TotalSeconds;
		}

		public static void SetTimeGap(long serverTime)
		{
			timeGap = serverTime - GetCurTime();
		}

		/// <summary>
		/// Minutes and seconds left until targetTime on the server's clock; 0 and 0 once it has passed.
		/// </summary>
		public static void GetCurTimeGapMinAndSec(long targetTime, ref int min, ref int sec)
		{
			long remain = targetTime - (GetCurTime() + timeGap);
			if (remain < 0)
				remain = 0;
			min = (int)(remain / 60);
			sec = (int)(remain % 60);
		}

		/// <summary>
		/// The server time at which a period of remainTime seconds from now ends.
		/// </summary>
		public static long GetCloseTimeFromRemainTime(long remainTime)
		{
			return GetCurTime() + timeGap + remainTime;
		}

		public static DateTime TimestampToDateTime(long timestamp)
		{
			return epoch.AddSeconds(timestamp).ToLocalTime();
		}

		/// <summary>
		/// Now on the server's clock.
		/// </summary>
		public static DateTime GetCompensationTime()
		{
			return TimestampToDateTime(GetCurTime() + timeGap);
		}

		/// <summary>
		/// "yyyy.MM" of a Unix time.
		/// </summary>
		public static string TimeFormatStringMonth(long time)
		{
			return TimestampToDateTime(time).ToString("yyyy.MM");
		}

		/// <summary>
		/// A race time of 0 or less means no time was recorded.
		/// </summary>
		public static bool IsEmptyRaceTime(long raceTime)
		{
			return raceTime <= 0;
		}

		/// <summary>
		/// Milliseconds as "m:ss.fff", e.g. 83456 gives "1:23.456".
		/// </summary>
		public static string RaceTimeToString(long raceTime)
		{
			if (raceTime < 0)
				raceTime = 0;
			return string.Format("{0}:{1:00}.{2:000}", raceTime / 60000, raceTime / 1000 % 60, raceTime % 1000);
		}
	}
}
