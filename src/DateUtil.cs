using System;

public class DateUtil
{
	/// <summary>
	/// Server times are milliseconds since the Unix epoch; the result is local time.
	/// </summary>
	public static DateTime ConvertServerTimeToDateTime(long time)
	{
		return DateTimeOffset.FromUnixTimeMilliseconds(time).LocalDateTime;
	}
}
