/*
 * Extension methods for components that log a message prefixed with the scene and the owning
 * object, as "[scene]:object:message".
 */
using UnityEngine;

public static class MonoBehaviourExtantions
{
	private static string StringPattern (MonoBehaviour component, string message)
	{
		return "[" + Application.loadedLevelName + "]:" + component.gameObject.name + ":" + message;
	}

	/// <summary>
	/// Unlike the GameObject version, these methods return nothing.
	/// </summary>
	public static void LogError (this MonoBehaviour component, string message)
	{
		Debug.LogError (StringPattern (component, message));
	}

	public static void Log (this MonoBehaviour component, string message)
	{
		Debug.Log (StringPattern (component, message));
	}
}
