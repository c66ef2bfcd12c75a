/*
 * Switches two groups of objects in opposite directions when a state is toggled, for example when
 * pausing.
 */
using UnityEngine;

public class GameObjectActivator : MonoBehaviour
{
	public GameObject[] deactivateInPauseObjects;
	public GameObject[] activateInPauseObjects;

	public virtual void OnStateChanged (bool isActive)
	{
		// When isActive is true, this group is shown and the other group is hidden. Null entries
		// are skipped.
		foreach (GameObject obj in activateInPauseObjects) {
			if (obj != null) {
				obj.SetActive (isActive);
			}
		}
		foreach (GameObject obj in deactivateInPauseObjects) {
			if (obj != null) {
				obj.SetActive (!isActive);
			}
		}
	}
}
