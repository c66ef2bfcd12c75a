/*
 * Shield ability: durations and prices by level, with level and availability stored in
 * PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class SkillShield : Skill
{
    #region Prefs keys

    const string IS_AVAILABLE_KEY = "IS_SHIELD_AVAILABLE";
    const string LEVEL_KEY = "SHIELD_LEVEL";

    #endregion

    public static List<float> durations = new List<float> { 1f, 2f, 3f };
    /// <summary>
    /// prices[L] is the cost of going from level L to L+1, so entry 0 is never charged; level 1
    /// costs 400, level 2 costs 800, and level 3 has no next price.
    /// </summary>
    public static List<int> prices = new List<int> { 0, 400, 800 };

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

    protected override string GetAnimatorVariable()
    {
        return "BeShieldTime";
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

    /// <summary>
    /// Returns -1 at or past the last level, which Skill treats as max level.
    /// </summary>
    protected override int LevelUpPrice()
    {
        if (prices.Count <= Level)
        {
            return -1;
        }

        return prices[Level];
    }

    /// <summary>
    /// Seconds gained by the next level: level 1 gives 2 - 1 = 1; level 3 returns -1.
    /// </summary>
    protected override float NextLevelDurationUpgrade()
    {
        if (Level >= durations.Count)
        {
            return -1;
        }

        return durations[Level] - durations[Level -1];
    }

    public override void ReceiveMenuData(MenuDataReceiver receiver)
    {
        if(receiver.MenuData != null)
        {
            
        }
    }
}
