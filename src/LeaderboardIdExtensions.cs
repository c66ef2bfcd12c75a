/*
 * Returns the Description attribute text on the enum field named by the value, or an empty string
 * when that field has none.
 */
using System.ComponentModel;
using System.Reflection;

public static class LeaderboardIdExtensions {
	public static string ToDescriptionString(this LeaderboardId val)
	{
		DescriptionAttribute[] attributes = (DescriptionAttribute[])val.GetType().GetField(val.ToString()).GetCustomAttributes(typeof(DescriptionAttribute), false);
		return attributes.Length > 0 ? attributes[0].Description : string.Empty;
	}
}
