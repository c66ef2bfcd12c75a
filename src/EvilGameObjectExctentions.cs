/*
 * Extension methods that log a message prefixed with the scene and object, as
 * "[scene]:object:message".
 */
using UnityEngine;

public static class EvilGameObjectExctentions
{
	private static string StringPattern (GameObject gameObject, string message)
	{
		return "[" + Application.loadedLevelName + "]:" + gameObject.name + ":" + message;
	}

	/// <summary>
	/// Returns the formatted text as well as logging it, so callers can reuse it, for example in an
	/// exception.
	/// </summary>
	public static string LogError (this GameObject gameObject, string message)
	{
		string fullMessage = StringPattern (gameObject, message);
		Debug.LogError (fullMessage);

		return fullMessage;
	}

	public static string Log (this GameObject gameObject, string message)
	{
		string fullMessage = StringPattern (gameObject, message);
		Debug.Log (fullMessage);

		return fullMessage;
	}
}
