/*
 * Sets the Text to the loaded scene's name once, at Start.
 */
using UnityEngine;

public class TextSceneName : MonoBehaviour
{
	UnityEngine.UI.Text text;

	void Start ()
	{
		text = GetComponent<UnityEngine.UI.Text> ();
		text.text = Application.loadedLevelName;
	}
}
