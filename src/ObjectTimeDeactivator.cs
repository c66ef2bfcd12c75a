using UnityEngine;
using System;

public class ObjectTimeDeactivator : MonoBehaviour
{
	public float timeToLife;
	public string deactivateTimeKey;
	private float deactivateTime;
	/// <summary>
	/// Times are seconds since this fixed UTC epoch, stored as a float in PlayerPrefs so the
	/// deadline survives restarts.
	/// </summary>
	private DateTime beginDate = new DateTime (2016, 1, 1, 0, 0, 0, DateTimeKind.Utc);
	
	protected void Awake ()
	{
		if (deactivateTimeKey == null || deactivateTimeKey.Length == 0) {
			Debug.LogError ("GameObject: " + gameObject.name + ", ObjectTimeDeactivator.key is empty");
		}

		deactivateTime = PlayerPrefs.GetFloat (deactivateTimeKey, 0f);
	}

	public void StartTimer ()
	{
		deactivateTime = GetTime () + timeToLife;
		PlayerPrefs.SetFloat (deactivateTimeKey, deactivateTime);

		Update ();
	}

	private void Update ()
	{
		// A missing key reads as 0, so the object stays hidden until StartTimer runs.
		gameObject.SetActive (GetTime () < deactivateTime);
	}

	private float GetTime ()
	{
		return (float)(DateTime.UtcNow - beginDate).TotalSeconds;
	}
}
