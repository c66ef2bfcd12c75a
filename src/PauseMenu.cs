/*
 * Pauses and resumes the game by moving TimeUtils.timeScale to 0 or 1, toggled by Escape or by
 * OnChange. OnPause and OnResume set isPause, call OnStateChanged and play an optional animation.
 * Each then either runs a real-time iTween that calls OnUpdatePause or OnUpdateResume on every
 * step, or, when timeSlowing is 0, applies the end value at once. The static
 * onPauseActivationStart fires as pausing begins, and onPauseActivationComplete fires when the
 * pause tween ends.
 */
using UnityEngine;

public class PauseMenu : GameObjectActivator
{
	public delegate void OnPauseActivation ();

	public static OnPauseActivation onPauseActivationStart;
	public static OnPauseActivation onPauseActivationComplete;

	public AnimateObjects onPauseAnimation;
	public AnimateObjects onResumeAnimation;

	TimeUtils timeUtils;
	bool isPause;

	public iTween.EaseType easyType = iTween.EaseType.linear;
	public float timeSlowing = 1;
	public bool escape = true;

	void Awake ()
	{
		// Looked up once here; both tweens read and write its timeScale.
		timeUtils = FindObjectOfType<TimeUtils> ();
		// Passes the starting not-paused state to OnStateChanged.
		OnStateChanged (isPause);
	}
	
	void Update ()
	{
		if (escape && Input.GetKeyDown (KeyCode.Escape)) {
			if (isPause) {
				OnResume ();
			} else {
				OnPause ();
			}
		}
	}

	public void OnChange ()
	{
		if (isPause) {
			OnResume ();
		} else {
			OnPause ();
		}
	}

	public void OnPause ()
	{
		isPause = true;
		OnStateChanged (true);

		if (onPauseAnimation != null) {
			onPauseAnimation.Animate ();
		}

		if (onPauseActivationStart != null) {
			onPauseActivationStart ();
		}

		if (timeSlowing != 0) {
            // The tween starts from the current timeScale, so pausing in the middle of a resume
            // continues from there, e.g. from 0.4 down to 0 over timeSlowing seconds.
            // ignoretimescale makes it advance on real time.
            var args = iTween.Hash (
                "time", timeSlowing, 
                "from", timeUtils.timeScale,
                "to", 0, 
                "onupdate", "OnUpdatePause", 
                "oncomplete", "OnCompletePause",
                "easetype", easyType,
                "ignoretimescale", true
                );
                
            iTween.ValueTo (gameObject, args);
		} else {
			OnUpdatePause(0);
			OnCompletePause();
		}
	}

	public void OnResume ()
	{
		isPause = false;
		OnStateChanged (false);

		if (onResumeAnimation != null) {
			onResumeAnimation.Animate ();
		}

		if (timeSlowing != 0) {
            var args = iTween.Hash (
				"time", timeSlowing, 
				"from", timeUtils.timeScale,
				"to", 1, 
				"onupdate", "OnUpdateResume", 
				"oncomplete", "OnCompleteResume",
				"easetype", easyType,
				"ignoretimescale", true
				);
	        
	        iTween.ValueTo (gameObject, args);
		} else {
			OnUpdateResume(1);
			OnCompleteResume();
		}
	}

	/// <summary>
	/// iTween calls these by the names given in "onupdate", passing each tweened value.
	/// </summary>
	void OnUpdatePause (float value)
	{
		timeUtils.timeScale = value;
	}

	void OnUpdateResume (float value)
	{
		timeUtils.timeScale = value;
	}

	void OnCompletePause ()
	{	
		if (onPauseActivationComplete != null) {
			onPauseActivationComplete ();
		}
	}

	void OnCompleteResume ()
	{
	}
}
