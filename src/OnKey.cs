/*
 * Invokes onClick on the frame the configured key is pressed down.
 */
using UnityEngine;
using UnityEngine.Events;

public class OnKey : MonoBehaviour
{
	public KeyCode key;

	public UnityEvent onClick;
	
	void Update ()
	{
		if (Input.GetKeyDown (key) && onClick != null) {
			onClick.Invoke ();
		}
	}
}
