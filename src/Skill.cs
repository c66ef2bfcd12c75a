/*
 * Base for limited-use timed abilities with a shop level. Subclasses supply the stored level and
 * availability and the per-level durations and prices. Start loads these and shows or hides the
 * object, and Activate spends one charge and sets an end time. Until that time passes, Update
 * drives the animator, the progress callback and deactivation, all on unscaled time. BuyNextLevel
 * spends coins, raises the level and saves it.
 */
using UnityEngine;
using UnityEngine.UI;
using SmartLocalization;
using System.Collections.Generic;

public abstract class Skill : MonoBehaviour
{
    public Text counter;
    public Animator playerAnimator;

    public UnityEngine.Events.UnityEvent onActivate;
    public UnityEngine.Events.UnityEvent onDeactivate;
    public UnityEngine.Events.UnityEvent onDeactivateLast;
    [Space]
    public bool forceActive;

    public UnityEngine.Events.UnityEvent update;
    public UnityEngine.Events.UnityEvent onBuy;
    public UnityEngine.Events.UnityEvent onMaxLevel;


    /// <summary>
    /// Charges left; set from outside, for example by ReceiveMenuData, and lowered here only by
    /// Activate.
    /// </summary>
    public int Count { get; set; }                      // Count left skills
    private int level = 1;                              // From 1
    public int Level { get{ return level; } }

    private bool isActive;                              // Now active or not
    /// <summary>
    /// Absolute Time.unscaledTime at which the active effect ends.
    /// </summary>
    private float endTime;                              // On this level off active

    private bool tutorial = false;
    private float tutorialDuration;


    public bool IsActive { get { return isActive; } }

    #region Abstract methods

    protected abstract void SaveLevel();

    protected abstract int LevelUpPrice();

    protected abstract float NextLevelDurationUpgrade();

    protected abstract int GetLevel_private();

    protected abstract bool IsAvailable_private();

    protected abstract List<float> GetDurations_private();

    public abstract void ReceiveMenuData ( MenuDataReceiver receiver );

    #endregion 

    #region Unity Methods

    protected virtual void Start ()
	{
        if (GetAnimatorVariable() != null && playerAnimator == null)
        {
            gameObject.LogError("Player Animator is null");
        }

		level = GetLevel_private();
        // Reads as (available and charges left) or forced, since && binds tighter than ||.
        gameObject.SetActive(IsAvailable_private() && Count > 0 || forceActive);

        // Load
		UpdateUI();
        if (update != null) update.Invoke();

        // A negative price means there is no further level, so this marks max level at load, as
        // BuyNextLevel does after a purchase.
        if(LevelUpPrice() < 0 && onMaxLevel != null)
        {
            onMaxLevel.Invoke();
        }
    }

    /// <summary>
    /// Once set, the tutorial duration replaces the level table for every later activation; nothing
    /// here clears it.
    /// </summary>
    public void ActivateTutorial(float duration)
    {
        tutorial = true;
        tutorialDuration = duration;
    }

    protected float GetDuration()
    {
        if (tutorial)
        {
            return tutorialDuration;
        }
        else
        {
            List<float> durations = GetDurations_private();
            // Level starts at 1, so level L reads durations[L - 1]. The index is clamped to the last
            // entry. Shield {1,2,3}: level 1 gives 1 s, level 5 gives 3 s.
            int index = Mathf.Min(durations.Count - 1, this.Level - 1);
            return durations[index];
        }
    }

    protected virtual string GetAnimatorVariable ()
    {
        return null;
    }

    protected virtual void OnActivated()
    { }

	protected virtual void OnInvoking(float precent)
    { }

    #endregion

    #region Shop API

    // SHop API begins

    public virtual void BuyNextLevel ()
	{
		int price = LevelUpPrice();
		// Example: with SkillShield at level 1 the price is prices[1] = 400; with 500 coins, 400
		// are spent, the level becomes 2 and it is saved before the callbacks run.
		if (price >= 0 && Wallet.Coins >= price)
		{
			Wallet.AddCoins(-price);
			level++;

			SaveLevel();

            if (onBuy != null) onBuy.Invoke();
            if (update != null) update.Invoke();

            if(LevelUpPrice() < 0 && onMaxLevel != null)
            {
                onMaxLevel.Invoke();
            }
        }
	}

    public void SetLevelText (Text text)
    {
        text.text = string.Format(LanguageManager.Instance.GetTextValue("UI_DIALOG_SHOP_SKILL_LEVEL"), Level);
    }

    public void SetLevelUpInfoText (Text text)
    {
        float delta = NextLevelDurationUpgrade();
        if (delta > 0)
        {
            text.text = string.Format(LanguageManager.Instance.GetTextValue("UI_DIALOG_SHOP_SKILL_UPDATE_INFO"), delta);
        }
        else
        {
            text.text = LanguageManager.Instance.GetTextValue("UI_DIALOG_SHOP_SKILL_MAX");
        }
    }

    public void SetLevelUpPriceText(Text text)
    {
        int price = LevelUpPrice();
        if (price >= 0)
        {
            text.text = TextUtils.Coins(price);
        }
        else
        {
            text.text = LanguageManager.Instance.GetTextValue("UI_DIALOG_SHOP_SKILL_MAX");
        }
    }

    public void SetReceivedText (Text text)
    {
        text.text = string.Format(LanguageManager.Instance.GetTextValue("UI_DIALOG_RECEIVED_SKILL_UPDATE"), Level);
    }

    #endregion

    #region Working methods

    protected virtual void Update ()
	{
		// Uses unscaled time so changes to Time.timeScale do not stretch the effect.
		if (IsActive)
		{
            if (GetAnimatorVariable() != null && playerAnimator)
            {
                // The animator gets the remaining seconds each frame.
                playerAnimator.SetFloat(GetAnimatorVariable(), (endTime - Time.unscaledTime));
            }

            // timeInActive is the elapsed time; for a 4 s effect with 1 s left it is 3, giving
            // precent 0.75. On the activation frame it is 0 and precent reads 1.
            float timeInActive = Mathf.Max(0, GetDuration() - (endTime - Time.unscaledTime));
            float precent = timeInActive == 0 ? 1 : timeInActive / GetDuration();
            OnInvoking(precent);

            // OnInvoking runs before this check, so subclasses see the final frame before isActive
            // turns off.
            if (endTime <= Time.unscaledTime)
			{
				isActive = false;

                if (onDeactivate != null) onDeactivate.Invoke();
                if (Count <= 0 && onDeactivateLast != null) onDeactivateLast.Invoke();
            }
		}

	}
	
	public void UpdateUI ()
	{
        if (counter)
        {
            counter.text = string.Empty + Count;
        }
    }
	
	public void Activate ()
	{
		// A second activation while active is ignored, so charges are never spent to stack or
		// extend an effect.
		if (Count > 0 && !IsActive)
		{
			isActive = true;
			
			endTime = Time.unscaledTime + GetDuration();
						
			Count--;
			
			UpdateUI();

			OnActivated();

			if(onActivate != null) onActivate.Invoke();
		}
	}

    #endregion
}
