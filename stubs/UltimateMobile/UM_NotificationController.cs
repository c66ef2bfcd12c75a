// Stand-in for Ultimate Mobile: UM_NotificationController, keeping each scheduled local notification in a list (cleared on Engine.Reset).
using System.Collections.Generic;
using UnityEngine;

public class UM_NotificationController
{
	static UM_NotificationController instance;
	public readonly List<UM_LocalNotification> scheduled = new List<UM_LocalNotification>();

	static UM_NotificationController()
	{
		Engine.onReset += () => instance = null;
	}

	public static UM_NotificationController Instance {
		get { return instance ?? (instance = new UM_NotificationController()); }
	}

	public int ScheduleLocalNotification(string title, string message, int seconds)
	{
		// No notification is posted to the operating system. It is only added to the list and
		// logged, with ids counting up from 1 in the order of scheduling.
		var notification = new UM_LocalNotification { id = scheduled.Count + 1, title = title, message = message, seconds = seconds };
		scheduled.Add(notification);
		Debug.Log("UM_NotificationController: in " + seconds + " s: " + title + ": " + message);
		return notification.id;
	}
}

public class UM_LocalNotification
{
	public int id;
	public string title;
	public string message;
	public int seconds;
}
