/*
 * Slow-motion ability built on Skill. While active, OnInvoking eases timeUtils.timeScale from 1
 * down to the configured value over the first 0.4 s and back up over the last 0.4 s. It fires
 * onInDeactivation once near the end and sets the scale back to 1 when the duration is reached.
 * Level, availability and prices follow the same PlayerPrefs scheme as the shield.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class SkillSlowmotion : Skill
{	
	#region Prefs keys

	const string IS_AVAILABLE_KEY = "IS_SLOWMOTION_AVAILABLE";
	const string LEVEL_KEY = "SLOWMOTION_LEVEL";

	#endregion

	public static List<float> durations = new List<float> { 2f, 4f, 6f, 8f, 9f, 10f };
	public static List<int> prices = new List<int> { 0, 300, 1500, 5000, 15000, 25000 };
    
    public float timeScale = 0.5f;

    public float deactivateSoundDuration = 0.5f;

	public UnityEngine.Events.UnityEvent onInDeactivation;
	/// <summary>
	/// Reset in OnActivated so each activation fires onInDeactivation once.
	/// </summary>
	private bool onInDeactivationActivated;

    const float startSmoothTime = 0.4f;
	const float endSmoothTime = 0.4f;
	
	private TimeUtils timeUtils;
	private float unscaledStartTime;


	public static bool IsAvailable()
	{
		return PlayerPrefs.GetInt(IS_AVAILABLE_KEY, 0) == 1;
	}

	public static void SetAvailable(bool value)
	{
		PlayerPrefs.SetInt (IS_AVAILABLE_KEY, value ? 1 : 0);
	}

	protected override bool IsAvailable_private()
	{
		return IsAvailable ();
	}

	protected override List<float> GetDurations_private()
	{
		return durations;
	}

	public static int GetLevel()
	{
		return PlayerPrefs.GetInt(LEVEL_KEY, 1);
	}
	protected override int GetLevel_private()
	{
		return GetLevel();
	}
	
	protected override void SaveLevel()
	{
		PlayerPrefs.SetInt(LEVEL_KEY, Level);
	}
	
	protected override int LevelUpPrice()
	{
		if (prices.Count <= Level)
		{
			return -1;
		}
		
		return prices[Level];
	}

    protected override float NextLevelDurationUpgrade()
    {
        if(Level >= durations.Count)
        {
            return -1;
        }

        return durations[Level] - durations[Level - 1];
    }

	public override void ReceiveMenuData(MenuDataReceiver receiver)
	{
		if(receiver.MenuData != null)
		{
			Count = receiver.MenuData.SlowmotionCount;
		}
	}
	
	public override void BuyNextLevel()
	{
		base.BuyNextLevel();
		
		// Checked after the base purchase, so reaching the last level also unlocks the achievement
		// when the game service is connected.
		if(LevelUpPrice() < 0 && UM_GameServiceManager.Instance.IsConnected)
		{
			UM_GameServiceManager.Instance.UnlockAchievement("MaxSlowmotion");
		}
	}
	
	protected override void Start()
	{
		base.Start();
		
		timeUtils = GameObject.FindObjectOfType<TimeUtils>();
		if(timeUtils == null)
		{
			gameObject.LogError("timeUtils is null");
		}
	}

	protected override void OnActivated ()
	{
		base.OnActivated ();

		// Taken in the same Activate call that sets endTime, so the elapsed time here and Skill's
		// end time agree.
		unscaledStartTime = Time.unscaledTime;

		onInDeactivationActivated = false;

	}

	protected override void OnInvoking (float precent)
	{
		base.OnInvoking (precent);

		// Smooth time change
		float unscaledTimeInActive = Time.unscaledTime - unscaledStartTime;

		// This local shadows the field; this.timeScale is the target scale.
		float timeScale;
		if(unscaledTimeInActive < startSmoothTime)
		{
			// Start ramp example with target 0.5: 0.2 s in gives 1 - 0.2 / 0.4 * 0.5 = 0.75.
			timeScale = 1 - unscaledTimeInActive / startSmoothTime * (1 - this.timeScale);
		}
		else if(unscaledTimeInActive > GetDuration() - endSmoothTime)
		{
			float endEeffectTime = GetDuration() - endSmoothTime;
			float endingTime = (unscaledTimeInActive - endEeffectTime);
			float endingTimeMax = endSmoothTime;
			// End ramp: for a 2 s effect it starts at 1.6 s; at 1.8 s it gives 0.5 + 0.2 / 0.4 *
			// 0.5 = 0.75.
			timeScale = this.timeScale + endingTime / endingTimeMax * (1 - this.timeScale);
		}
		else
		{
			timeScale = this.timeScale;
		}

		if (unscaledTimeInActive > GetDuration () - deactivateSoundDuration && !onInDeactivationActivated) {
			onInDeactivationActivated = true;
			if (onInDeactivation != null) onInDeactivation.Invoke ();
		}
		
		timeUtils.timeScale = timeScale;
		
		// Setting time scale to one when entire effect is finished
		if(unscaledTimeInActive >= GetDuration())
		{
			timeUtils.timeScale = 1;
		}	
	}
}
