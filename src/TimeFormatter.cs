using System;
using System.Text;

public static class TimeFormatter
{
	/// <summary>
	/// Shared buffer, so GetString must not be called from more than one thread at a time.
	/// </summary>
	private static StringBuilder sb = new StringBuilder();

	/// <summary>
	/// Gets the time in the string representation e.g. 1d 7h 58m 54s
	/// Some terms might be missing, e.g. if time doesn't have days or hours
	/// i.e. 54s or 58m 54s 
	/// </summary>
	/// <param name="time">Time.</param>
	/// <param name="terms">Terms.</param>
	public static string GetString(TimeSpan time, int terms = 2)
	{
		// Negative spans are clamped, so time past the end shows as "0s".
		if(time < TimeSpan.Zero)
		{
			time = TimeSpan.Zero;
		}

		// TotalDays is used because days do not wrap. For example, 1d 7h 58m 54s with terms=2
		// gives "1d 7h".
		int days = (int)Math.Floor(time.TotalDays);
		int hours = time.Hours;
		int minutes = time.Minutes;
		int seconds = time.Seconds;

		sb.Length = 0;
		if (days > 0)
		{
			if (terms-- > 0) 
			{
				sb.Append(days);
				sb.Append("d ");
			}
		}
		if (days > 0 || hours > 0)
		{
			if (terms-- > 0) 
			{
				sb.Append(hours);
				sb.Append("h ");
			}
		}
		if (days > 0 || hours > 0 || minutes > 0)
		{
			if (terms-- > 0) 
			{
				sb.Append(minutes);
				sb.Append("m ");
			}
		}
		// Seconds always print while terms remain, even when 0. With terms <= 0 the result is "".
		if(terms > 0)
		{
			sb.Append(seconds);
			sb.Append("s ");
		}
			
		// remove the last space
		if (sb.Length > 0)
		{
			sb.Remove(sb.Length - 1, 1);
		}

		return sb.ToString();
	}
}
