using UnityEngine;
using UnityEngine.Events;

public class TextTimer : MonoBehaviour
{
    public UnityEngine.UI.Text text;

	[Space]
	public bool revert;
	public float timeFrom = 30;
	public UnityEvent onTimerEnd;
	bool onTimerEndInvoked;

	/// <summary>
	/// A negative start time means not started.
	/// </summary>
	float startTime = -1;

	public void StartTimer ()
	{
		startTime = Time.time;
		onTimerEndInvoked = false;

		if (revert && timeFrom <= 0) {
			gameObject.LogError ("timeFrom <= 0");
		}
	}

	void Update ()
	{
		if(startTime >= 0){
			
			if(revert){
				// A countdown floored at 0: with timeFrom 30, at 12 s in it shows 18 and at 30 s
				// or later it shows 0.
				var delta = Mathf.Max(0, startTime + timeFrom - Time.time);
				
				text.text = TextUtils.BonuesLevelInsideTimer (delta);
				
				if(delta == 0 && onTimerEnd != null && !onTimerEndInvoked){
					// The flag makes onTimerEnd fire once per start, even though the display stays at zero
					// on every later frame.
					onTimerEndInvoked = true;
					onTimerEnd.Invoke ();
				}
			}else{
				var delta = Time.time - startTime;
				
				text.text = TextUtils.BonuesLevelInsideTimer (delta);
			}

		}else{

			if(revert){
				text.text = TextUtils.BonuesLevelInsideTimer (timeFrom);
			}else{
				text.text = TextUtils.BonuesLevelInsideTimer (0);
			}
		}
	}
}
