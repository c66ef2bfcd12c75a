/*
 * Locks a scene for a while by storing its unlock moment as a string in PlayerPrefs under a
 * per-scene key, and schedules a local notification when Lock is called.
 */
using UnityEngine;
using System;

public class LevelLocker : MonoBehaviour
{
    private const string UNLOCK_TIME_KEY = "level_unlock_time_";

    private DateTime unlockTime;

    public float lockTime = 300;

    static string UnlockTimeKey(string sceneName)
    {
        return UNLOCK_TIME_KEY + sceneName;
    }

    public static DateTime GetUnlockTime(string sceneName)
    {
        var key = UnlockTimeKey(sceneName);

        // A scene with no stored time gets a moment 100 seconds in the past, so it reads as
        // unlocked and GetLockDuration is negative.
        string value = PlayerPrefs.GetString(key, DateTime.Now.AddSeconds(-100).ToString());
        return DateTime.Parse(value);
    }

    public static TimeSpan GetLockDuration(string sceneName)
    {
        return GetUnlockTime(sceneName) - DateTime.Now;
    }

    public static bool IsLocked(string sceneName)
    {
        // Locked while the stored unlock time lies ahead.
        return DateTime.Now < GetUnlockTime(sceneName);
    }

    public void Lock()
    {
        var key = UnlockTimeKey(Application.loadedLevelName);
        // With the default of 300 the scene stays locked for five minutes.
        var value = DateTime.Now.AddSeconds(lockTime);
        PlayerPrefs.SetString(key, value.ToString());

        string title = string.Format("{0} unlocked", Application.loadedLevelName);
        string text = "Bonus level unlocked";
        UM_NotificationController.Instance.ScheduleLocalNotification(title, text, (int)lockTime);
    }
}
