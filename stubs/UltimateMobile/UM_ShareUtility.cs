// Stand-in for Ultimate Mobile: UM_ShareUtility, printing what is shared and keeping the last share (cleared on Engine.Reset).
using UnityEngine;

public static class UM_ShareUtility
{
	public static string lastService, lastCaption, lastMessage;
	public static Texture2D lastImage;

	static UM_ShareUtility()
	{
		Engine.onReset += () => Keep(null, null, null, null);
	}

	public static void ShareMedia(string caption, string message, Texture2D texture)
	{
		Keep("any", caption, message, texture);
	}

	public static void TwitterShare(string status, Texture2D texture)
	{
		Keep("twitter", null, status, texture);
	}

	static void Keep(string service, string caption, string message, Texture2D texture)
	{
		lastService = service;
		lastCaption = caption;
		lastMessage = message;
		lastImage = texture;
		if (service != null) Debug.Log("UM_ShareUtility: shared to " + service + ": " + caption + " " + message);
	}
}
