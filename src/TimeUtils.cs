/*
 * Writes its timeScale field to Time.timeScale every frame, clamped to 0 through 100. It remembers
 * the value at enable so RevertTimeScale can return to it, and a static count logs an error when
 * more than one instance is enabled.
 */
using UnityEngine;

public class TimeUtils : MonoBehaviour
{
	public float timeScale = 1;
	private float startTimeScale;

	private static int countOfInstances = 0;

	void Update () {
		Time.timeScale = Mathf.Max(0, Mathf.Min(100, timeScale));
	}

	void OnEnable () {
		countOfInstances++;
		if (countOfInstances > 1) {
			Debug.LogError("TimeUtils has second instance on GameObject:" + gameObject.name);
		}

		startTimeScale = timeScale;
	}

	void OnDisable () {
		countOfInstances--;
	}

	public void SetTimeScale (float value) {
		timeScale = value;
	}

	public void RevertTimeScale () {
		timeScale = startTimeScale;
	}
}
