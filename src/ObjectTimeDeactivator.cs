using UnityEngine;
using System;

public class ObjectTimeDeactivator : MonoBehaviour
{
	public float timeToLife;
	public string deactivateTimeKey;
	private double deactivateTime;
	/// <summary>
	/// Times are seconds since this fixed UTC epoch, stored as a double in a PlayerPrefs string so
	/// the deadline survives restarts to the second (a float only holds them to tens of seconds).
	/// </summary>
	private DateTime beginDate = new DateTime (2016, 1, 1, 0, 0, 0, DateTimeKind.Utc);
	
	protected void Awake ()
	{
		if (deactivateTimeKey == null || deactivateTimeKey.Length == 0) {
			Debug.LogError ("GameObject: " + gameObject.name + ", ObjectTimeDeactivator.key is empty");
		}

		deactivateTime = double.Parse (PlayerPrefs.GetString (deactivateTimeKey, "0"), System.Globalization.CultureInfo.InvariantCulture);
	}

	public void StartTimer ()
	{
		deactivateTime = GetTime () + timeToLife;
		PlayerPrefs.SetString (deactivateTimeKey, deactivateTime.ToString ("R", System.Globalization.CultureInfo.InvariantCulture));

		Update ();
	}

	private void Update ()
	{
		// A missing key reads as 0, so the object stays hidden until StartTimer runs.
		gameObject.SetActive (GetTime () < deactivateTime);
	}

	private double GetTime ()
	{
		return (DateTime.UtcNow - beginDate).TotalSeconds;
	}
}
