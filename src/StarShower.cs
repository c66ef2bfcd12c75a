/*
 * Shows whether one star is earned by raising onActive or onDisabled. Refresh reads the star count
 * from the current level's progress, or from the saved progress of levelName, and runs on enable
 * when autoRefresh is set.
 */
using UnityEngine;
using HeavyDutyInspector;
using UnityEngine.Events;

public class StarShower : MonoBehaviour
{
	public enum StarNumber
	{
		Number1,
		Number2,
		Number3,
	}

	public StarNumber star;
	public bool best;

	public UnityEvent onActive;
	public UnityEvent onDisabled;

	public bool autoRefresh;

	public bool currentLevel = true;
	[HideConditional (false, "currentLevel", true)]
	public string levelName;

	void OnEnable ()
	{
		if (autoRefresh) {
			Refresh ();
		}
	}

	bool Visible ()
	{
		Progress progress;
		
		if (currentLevel) {
			progress = ProgressSaver.current.GetProgress ();
		} else {
			progress = ProgressSaver.Load (levelName);
		}
		
		// best is passed through to choose which count is used. Star N shows when the count is at
		// least N, e.g. a count of 2 shows stars 1 and 2 and hides star 3.
		var count = progress.CountOfStars (best);
		
		if (star == StarNumber.Number1 && count > 0) {
			return true;
		}
		
		if (star == StarNumber.Number2 && count > 1) {
			return true;
		}
		
		if (star == StarNumber.Number3 && count > 2) {
			return true;
		}
		
		return false;
	}

	public void Refresh ()
	{
		if (Visible ()) {
			if (onActive != null) {
				onActive.Invoke ();
			}
		} else {
			if (onDisabled != null) {
				onDisabled.Invoke ();
			}
		}
	}
}
