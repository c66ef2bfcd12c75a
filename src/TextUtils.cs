using System;
using System.Globalization;

public static class TextUtils
{
	static NumberFormatInfo groups = new NumberFormatInfo { NumberGroupSeparator = " " };

	/// <summary>
	/// Thousands grouped with spaces: 12500 gives "12 500".
	/// </summary>
	public static string Coins (int coins)
	{
		return coins.ToString ("#,0", groups);
	}

	public static string Score (int score)
	{
		return Coins (score);
	}

	/// <summary>
	/// hh:mm:ss, the hours counting whole days too.
	/// </summary>
	public static string BonuesLevelLockTimer (TimeSpan time)
	{
		return string.Format ("{0:00}:{1:00}:{2:00}", (int)time.TotalHours, time.Minutes, time.Seconds);
	}

	/// <summary>
	/// mm:ss of whole seconds: 75.6 gives "01:15".
	/// </summary>
	public static string BonuesLevelInsideTimer (float seconds)
	{
		int s = (int)seconds;
		return string.Format ("{0:00}:{1:00}", s / 60, s % 60);
	}
}
