/*
 * About once a week, schedules a batch of local notifications meant to bring the player back.
 * Start checks the time of the last batch stored in PlayerPrefs. When that was more than seven
 * days ago, it stores the current time and schedules 22 notifications: one after 90 minutes, then
 * one at 13:00, 18:00 and 21:00 on each of the next seven days. Each notification uses a random
 * localized title and message pair.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using SmartLocalization;

public class LocalNotificationInitializer : MonoBehaviour
{
	private List<int> showNotificationTime = new List<int> (){ 13, 18, 21};
	private const int COUNT_OF_DAYS = 7;

	private static string RECALL_USER_TO_GAME_KEY = "recal_user_to_game";

	void Start ()
	{
		// The default of eight days ago is past the seven-day limit, so a first run always
		// schedules a batch.
		string timeUsedStr = PlayerPrefs.GetString (RECALL_USER_TO_GAME_KEY, DateTime.Now.AddDays (-8).ToString ());
		DateTime timeUsed = DateTime.Parse (timeUsedStr);
		double deltaTime = (DateTime.Now - timeUsed).TotalDays;
		if (deltaTime > COUNT_OF_DAYS) {
			// The new time is saved before scheduling, so the next batch waits another seven days.
			PlayerPrefs.SetString (RECALL_USER_TO_GAME_KEY, DateTime.Now.ToString ());
			RegisterNotifications ();
		}
	}

	private void RegisterNotifications ()
	{
		List<List<string>> notification = new List<List<string>> () {
			new List<string> () {
				LanguageManager.Instance.GetTextValue ("UI_LOCAL_NOTIFICATION_TITLE_1"),
				LanguageManager.Instance.GetTextValue ("UI_LOCAL_NOTIFICATION_MESSAGE_1"),
			},
			new List<string> () {
				LanguageManager.Instance.GetTextValue ("UI_LOCAL_NOTIFICATION_TITLE_2"),
				LanguageManager.Instance.GetTextValue ("UI_LOCAL_NOTIFICATION_MESSAGE_2"),
			},

			new List<string> () {
				LanguageManager.Instance.GetTextValue ("UI_LOCAL_NOTIFICATION_TITLE_3"),
				LanguageManager.Instance.GetTextValue ("UI_LOCAL_NOTIFICATION_MESSAGE_3"),
			},
			new List<string> () {
				LanguageManager.Instance.GetTextValue ("UI_LOCAL_NOTIFICATION_TITLE_4"),
				LanguageManager.Instance.GetTextValue ("UI_LOCAL_NOTIFICATION_MESSAGE_4"),
			},
		};

		List<int> showTimeLine = GenerateNotificationTimeline ();
		foreach (int notificationTimeIntervalInSeconds in showTimeLine) {
			// Random.Range with integers excludes the upper bound, so the index is 0 to 3 and each
			// of the four pairs can be chosen.
			int index = UnityEngine.Random.Range (0, notification.Count);
			List<string> notificationInfo = notification [index];
			UM_NotificationController.Instance.ScheduleLocalNotification (notificationInfo [0],
				notificationInfo [1], 
				notificationTimeIntervalInSeconds);
		}
	}

	/// <summary>
	/// Returns offsets in seconds from now. For example, at 10:00 the entry for day 0 and hour 13
	/// is tomorrow at 13:00, which is 27 hours, or 97200 seconds.
	/// </summary>
	private List<int> GenerateNotificationTimeline ()
	{
		List<int> result = new List<int> ();

		DateTime now = DateTime.Now;

		result.Add (5400);

		for (int day = 0; day < COUNT_OF_DAYS; day++) {
			foreach (int startHour in showNotificationTime) {
				// Counting starts from midnight today plus day + 1, so every reminder after the
				// first one falls on a later day, never today.
				DateTime date = new DateTime (now.Year, now.Month, now.Day, 0, 0, 0);
				date = date.AddDays (day + 1);
				date = date.AddHours (startHour);

				result.Add ((int)(date - now).TotalSeconds);
			}
		}

		return result;
	}
}
