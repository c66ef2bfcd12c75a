using UnityEngine;
using UnityEngine.Events;

public static class ValidateUtils
{
	public static void Validate (GameObject gameObject, string name)
	{
		if (string.IsNullOrEmpty (name)) {
			gameObject.LogError ("Name is empty");
		}
	}

	/// <summary>
	/// Also takes Button.ButtonClickedEvent, which is a UnityEvent.
	/// </summary>
	public static void Validate (GameObject gameObject, UnityEvent unityEvent)
	{
		if (unityEvent == null) {
			gameObject.LogError ("Event is missing");
		}
	}
}
