/*
 * On Start, fires onActivated once if the linked activator reports IsActive; later changes are not
 * watched.
 */
using UnityEngine;
using UnityEngine.UI;

public class ObjectDeactivatorParamGetter :  MonoBehaviour 
{
	public ObjectActivatorByParam deactivator;

	public Button.ButtonClickedEvent onActivated;

	void Start () 
	{
		if(deactivator.IsActive())
		{
			onActivated.Invoke();
		}
	}
}
