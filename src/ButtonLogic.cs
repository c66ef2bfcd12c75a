/*
 * Opens external social media pages in the system browser through Application.OpenURL.
 */
using UnityEngine;

public class ButtonLogic : MonoBehaviour
{
	public void OpenFacebookPage ()
	{
		Application.OpenURL ("https://www.facebook.com/ExampleStudio/");
	}
	
	public void OpenTwitterPage ()
	{
		Application.OpenURL ("https://twitter.com/examplestudio");
	}
}
