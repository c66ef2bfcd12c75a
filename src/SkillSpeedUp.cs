/*
 * A skill that temporarily scales the player engine's speed, power and smoothing values, with its
 * level and availability stored in PlayerPrefs and its prices and durations in static tables.
 * OnActivated takes a snapshot of the engine's values. Each OnInvoking call then scales them from
 * that snapshot by a factor that ramps up, holds and ramps back down over the skill's duration,
 * and finally restores them.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkillSpeedUp : Skill
{
    private const string IS_AVAILABLE_KEY = "IS_SPEEDUP_AVAILABLE";
    private const string LEVEL_KEY = "SPEEDUP_LEVEL";

    public PlayerEngine engine;

    /// <summary>
    /// Both tables are indexed by level, which defaults to 1: durations[Level - 1] is the current
    /// level's entry, and prices[Level] is the cost of the next level.
    /// </summary>
    public static List<float> durations = new List<float> { 2f, 4f, 6f, 8f, 9f, 10f };
    public static List<int> prices = new List<int> { 0, 300, 1500, 5000, 15000, 25000 };

    public float scaleX = 1.5f;
    public float scaleY = 1.5f;
    private const float startSmoothTime = 0.4f;
    private const float endSmoothTime = 0.4f;

    public float deactivateSoundDuration = 0.5f;
    public UnityEngine.Events.UnityEvent onInDeactivation;
    private bool onInDeactivationActivated;

    private float startPower;
    private float startSpeed;
    private float startxSmoothGoing;
    private float startxSmoothStopping;
    private float startySmoothFlying;
    private float startySmoothFalling;


    private float unscaledStartTime;
    

    public static bool IsAvailable()
    {
        return PlayerPrefs.GetInt(IS_AVAILABLE_KEY, 0) == 1;
    }

    public static void SetAvailable(bool value)
    {
        PlayerPrefs.SetInt(IS_AVAILABLE_KEY, value ? 1 : 0);
    }

    protected override bool IsAvailable_private()
    {
        return IsAvailable();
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
        return SkillSpeedUp.GetLevel();
    }

    protected override void SaveLevel()
    {
        PlayerPrefs.SetInt(LEVEL_KEY, Level);
    }

    protected override int LevelUpPrice()
    {
        // At level 1 the next level costs 300; at level 6 there is no entry, so -1 is returned.
        if (prices.Count <= Level)
            return -1;
        return prices[Level];
    }

    protected override float NextLevelDurationUpgrade()
    {
        if (Level >= durations.Count)
            return -1;
        // Seconds gained by the next level; for example, level 1 gains 4 - 2 = 2.
        return (durations[Level] - durations[Level - 1]);
    }

    public override void ReceiveMenuData(MenuDataReceiver receiver)
    {
        if (receiver.MenuData != null)
        {
            Count = receiver.MenuData.SpeedUpCount;
        }
    }

    public override void BuyNextLevel()
    {
        base.BuyNextLevel();
        // After a purchase, a negative price means the top level has been reached, which unlocks
        // MaxSpeedUp when the service is connected.
        if (LevelUpPrice() < 0 && UM_GameServiceManager.Instance.IsConnected)
        {
            UM_GameServiceManager.Instance.UnlockAchievement("MaxSpeedUp");
        }
    }

    protected override void Start()
    {
        base.Start();
    }


    protected override void OnActivated()
    {
        base.OnActivated();
        this.unscaledStartTime = Time.unscaledTime;
        this.onInDeactivationActivated = false;

        // The snapshot lets Multiply scale from the values before activation instead of
        // compounding on values that are already scaled.
        startPower = engine.power;
        startSpeed = engine.speed;
        startxSmoothGoing = engine.xSmoothGoing;
        startxSmoothStopping = engine.xSmoothStopping;
        startySmoothFlying = engine.ySmoothFlying;
        startySmoothFalling = engine.ySmoothFalling;
    }


    /// <summary>
    /// Ramps linearly from 1 to scale over the first startSmoothTime seconds and back to 1 over the
    /// last endSmoothTime seconds. With scale 1.5, x = 0.2 gives 1.25; with a duration of 4, x =
    /// 3.8 gives 1.5 + 0.5 * (1 - 1.5) = 1.25.
    /// </summary>
    private float GetScale(float x, float scale)
    {
        float result;
        if (x < startSmoothTime)
        {
            result = 1f + x / startSmoothTime * (scale - 1);
        }
        else
            if (x > GetDuration() - endSmoothTime)
        {

            float startOffset = GetDuration() - endSmoothTime;
            float xOffseted = x - startOffset;
            float endOffset = endSmoothTime;

            result = scale + (xOffseted / endOffset * (1 - scale));
        }
        else
        {
            result = scale;
        }
        return result;
    }

    protected override void OnInvoking(float precent)
    {
        base.OnInvoking(precent);
        // Unscaled time keeps the effect's length fixed when Time.timeScale changes.
        float unscaledPassedTime = Time.unscaledTime - unscaledStartTime;
        float x = GetScale(unscaledPassedTime, scaleX);
        float y = GetScale(unscaledPassedTime, scaleY);

        if (unscaledPassedTime > GetDuration() - deactivateSoundDuration && !onInDeactivationActivated)
        {
            onInDeactivationActivated = true;
            if (onInDeactivation != null)
                onInDeactivation.Invoke();
        }

        Multiply(x, y);

        if (unscaledPassedTime >= GetDuration())
        {
            // Past the end, the ramp would fall below 1 (scale 1.5 at 4.1 of 4 seconds gives
            // 0.875), so the original values are restored exactly.
            Multiply(1, 1);
        }
    }

    private void Multiply(float x, float y)
    {
        // The vertical values (power and the flying and falling smoothing) take the y factor;
        // speed and horizontal smoothing take x.
        engine.power = startPower * y;
        engine.speed = startSpeed * x;

        engine.xSmoothGoing = startxSmoothGoing * x;
        engine.xSmoothStopping = startxSmoothStopping * x;

        engine.ySmoothFlying = startySmoothFlying * y;
        engine.ySmoothFalling = startySmoothFalling * y;
    }
}
