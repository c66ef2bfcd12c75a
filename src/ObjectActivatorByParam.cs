/*
 * Shows or hides this object based on a 0/1 flag in PlayerPrefs under key, with defaultActive used
 * when the flag is unset. It reports show and hide events to analytics.
 */
using UnityEngine;

public class ObjectActivatorByParam : MonoBehaviour
{
	public string key;
	public bool defaultActive;

	protected virtual void OnEnable ()
	{
		// Passing false here means enabling never reports OnHide; an OnShow event is reported
		// instead when the flag is on.
		RefreshLocal (false);

		if (IsActivePrefs ()) {
			SuperAnalytics.AnalyticsLogEvent (gameObject, "OnShow");
		}
	}

	public void Refresh ()
	{
		RefreshLocal (true);
	}

	private void RefreshLocal (bool analytics)
	{
		bool active = IsActivePrefs ();
		bool wasActive = gameObject.activeSelf;
		gameObject.SetActive (active);

		// OnHide is reported only when an object that was visible is actually hidden.
		if (wasActive && analytics && !active) {
			SuperAnalytics.AnalyticsLogEvent (gameObject, "OnHide");
		}
	}

	public bool IsActive ()
	{
		return gameObject.activeSelf;
	}

	public virtual void Activate (bool active)
	{
		PlayerPrefs.SetInt (key, active ? 1 : 0);
		// Passing !active means hiding through Activate reports OnHide, while showing reports
		// nothing.
		RefreshLocal (!active);
	}

	private bool IsActivePrefs ()
	{
		if (key == null || key.Length == 0) {
			Debug.LogError ("GameObject: " + gameObject.name + ", ObjectActivatorByParam.key is empty");
		}
		return PlayerPrefs.GetInt (key, defaultActive ? 1 : 0) == 1;
	}
}
