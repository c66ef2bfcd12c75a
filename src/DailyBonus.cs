/*
 * Opens the attached Dialog once per calendar day, keeping the time of the last opening in
 * PlayerPrefs, and schedules a local notification for the next midnight.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(Dialog))]
public class DailyBonus : MonoBehaviour
{
    private const string KEY = "DailyBonus_time_key";
    private const string NOTIFICATION_KEY = "DailyBonus_notification_time_key";

    public void Refresh()
    {
        if (GetLastNotificationDate().Date != DateTime.Today)
        {
            SetNotification();
        }

        if (GetLastDate().Date != DateTime.Today)
        {
            OnActivate();
        }
    }

    private DateTime GetLastDate()
    {
        // With no stored value the current time is saved and returned, so on the very first run
        // the dates match and the dialog stays closed.
        string data = PlayerPrefs.GetString(KEY, DateTime.Now.ToString());
        PlayerPrefs.SetString(KEY, data);

        return DateTime.Parse(data);
    }

    private DateTime GetLastNotificationDate()
    {
        string data = PlayerPrefs.GetString(KEY, DateTime.Now.ToString());
        PlayerPrefs.SetString(KEY, data);

        return DateTime.Parse(data);
    }

    private void SetNotification()
    {
        string title = "Your Daily Reward!";
        string message = "tap to get your reward.";

        // Seconds left until midnight; at 18:00 this is 21600.
        int seconds = (int)(DateTime.Today.AddDays(1) - DateTime.Now).TotalSeconds;

        UM_NotificationController.Instance.ScheduleLocalNotification(title, message, seconds);
    }

    private void OnActivate()
    {
        PlayerPrefs.SetString(KEY, DateTime.Now.ToString());
        GetComponent<Dialog>().Open();
    }
}
