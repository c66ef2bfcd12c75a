/*
 * Tests start-up components: Initializer's start count and branching, local notification
 * scheduling, the rate dialog, the planet-menu TV and automatic language choice. Counters and
 * flags live in PlayerPrefs, so each second run after Engine.Reset sees what the first one saved.
 * Made builds a GameObject named after the component type and returns the component.
 */
using System;
using System.Globalization;
using SmartLocalization;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class J26_AppStartTests : EngineTest
{
	int first, other, hidden;

	static T Made<T> (Action<T> setUp) where T : Component
	{
		return Make (typeof(T).Name, g => Add (g, setUp)).GetComponent<T> ();
	}

	[Fact]
	public void J26_InitializerCountsStartsAndGoesOnToFirstOrOther ()
	{
		// With loadNextSceneAfterStart 1, the listeners fire after about a second: nothing at 0.9
		// s, and a result by 1.1 s.
		Action start = () => Made<Initializer> (i => { i.loadNextSceneAfterStart = 1; i.first.AddListener (() => first++); i.other.AddListener (() => other++); });
		start ();
		Run (0.9f);
		Assert.Equal (0, first);
		Run (0.2f);
		Assert.Equal (new[] { 1, 0, 1 }, new[] { first, other, Initializer.CountOfGameStarted () });
		Assert.True (Facebook.Unity.FB.IsInitialized && UM_InAppPurchaseManager.Client.IsConnected);
		Engine.Reset ();
		start ();
		Run (1.1f);
		// The second start fires other instead of first and raises the saved count to 2.
		Assert.Equal (new[] { 1, 1, 2 }, new[] { first, other, Initializer.CountOfGameStarted () });
	}

	/// <summary>
	/// Looks up a localized notification text by part and number, for numbers 1 to 4.
	/// </summary>
	static string Note (string key, int k)
	{
		return LanguageManager.Instance.GetTextValue ("UI_LOCAL_NOTIFICATION_" + key + k);
	}

	[Fact]
	public void NotificationsFollowTheTimelineOnceInSevenDays ()
	{
		var now = DateTime.Now;
		Action start = () => { Add<LocalNotificationInitializer> (Make ("Notes")); Engine.Frame (0.02f); };
		start ();
		var list = UM_NotificationController.Instance.scheduled;
		Assert.Equal (22, list.Count);
		// The first note comes 5400 s after start, and the second at 13:00 the next day, within 2
		// s.
		Assert.Equal (5400, list [0].seconds);
		Assert.InRange (list [1].seconds - (now.Date.AddDays (1).AddHours (13) - now).TotalSeconds, -2, 2);
		for (int i = 2; i < 22; i++) {
			// After that the gaps cycle by index mod 3: i=2 gives 18000, i=3 10800 and i=4 57600,
			// which sum to 86400 s, one day per cycle.
			Assert.Equal (new[] { 10800, 57600, 18000 } [i % 3], list [i].seconds - list [i - 1].seconds);
			Assert.Contains (list [i].title + list [i].message, Array.ConvertAll (new[] { 1, 2, 3, 4 }, k => Note ("TITLE_", k) + Note ("MESSAGE_", k)));
		}
		Engine.Reset ();
		start ();
		// Started again right away, nothing new is scheduled.
		Assert.Empty (UM_NotificationController.Instance.scheduled);
		// A last-visit time saved 8 days ago puts the full 22 notes back on the schedule.
		PlayerPrefs.SetString ("recal_user_to_game", now.AddDays (-8).ToString ());
		start ();
		Assert.Equal (22, UM_NotificationController.Instance.scheduled.Count);
	}

	[Fact]
	public void RateDialogShowsFromEnoughStartsUntilNeverOrRated ()
	{
		Func<GameObject> dialog = () => Made<LoveMelveNia> (l => l.onDisable.AddListener (() => hidden++)).gameObject;
		// One start keeps the dialog hidden; from two starts it shows.
		PlayerPrefs.SetInt (Initializer.COUNT_OF_GAME_STARTED, 1);
		Assert.False (dialog ().activeSelf);
		PlayerPrefs.SetInt (Initializer.COUNT_OF_GAME_STARTED, 2);
		var shown = dialog ();
		// "Not now" hides this dialog, but the next one still shows.
		shown.GetComponent<LoveMelveNia> ().UserDoesntWantToLikeNow ();
		Assert.False (shown.activeSelf);
		Assert.True (dialog ().activeSelf);
		dialog ().GetComponent<LoveMelveNia> ().UserDoesntLike ();
		// After "doesn't like", new dialogs stay hidden.
		Assert.False (dialog ().activeSelf);
		PlayerPrefs.SetInt ("LOVE_MELVENIA_DIALOG_RESULT", 1);
		dialog ().GetComponent<LoveMelveNia> ().UserRated ();
		Assert.False (dialog ().activeSelf);
		// hidden counts onDisable calls, and three are expected across these choices.
		Assert.Equal (3, hidden);
	}

	[Fact]
	public void TvGreetsFirstOnlyOnceAndItsButtonsSetMonologues ()
	{
		Func<Button> b = () => Add<Button> (Make ("Button"));
		Func<PlanetMenuTVActor> tv = () => Made<PlanetMenuTVActor> (t => { t.tv = b (); t.moon = b (); t.gramophone = b (); t.flowetPot = b (); });
		var actor = tv ();
		var triggers = actor.GetComponent<Animator> ().triggers;
		// The first entry is the greeting on creation. The TV's screen monologue number advances
		// per click (0, then 1), and each other button sets its own monologue.
		foreach (var x in new[] { actor.tv, actor.moon, actor.gramophone, actor.flowetPot, actor.tv }) x.OnPointerClick (null);
		Assert.Equal (new[] { "Start greatings 0", "Screen monologue 0", "Monologue moon", "Monologue gramophone", "Monologue flower pot", "Screen monologue 1" }, triggers);
		Engine.Reset ();
		// The greeting number is saved, so a new TV greets with 1 rather than repeating 0.
		Assert.Equal (new[] { "Start greatings 1" }, tv ().GetComponent<Animator> ().triggers);
	}

	[Fact]
	public void AutoLanguageSelectorTakesTheDeviceLanguageOnlyWhenShipped ()
	{
		int errors = 0;
		// Counts every message that is not a plain Log, warnings included.
		Application.LogCallback log = (text, stack, type) => errors += type == LogType.Log ? 0 : 1;
		Application.logMessageReceived += log;
		var ui = CultureInfo.CurrentUICulture;
		Func<string, string> select = name => {
			CultureInfo.CurrentUICulture = new CultureInfo (name);
			Made<AutoLanguageSelector> (null);
			return LanguageManager.Instance.CurrentlyLoadedCulture.englishName;
		};
		try {
			Assert.Equal ("English", select ("de-DE"));
			// German falls back to English, while en-GB is taken as it is.
			Assert.Equal ("English (United Kingdom)", select ("en-GB"));
		} finally {
			// Restores the culture and the log handler even when an assert fails.
			CultureInfo.CurrentUICulture = ui;
			Application.logMessageReceived -= log;
		}
		Assert.Equal (0, errors);
	}
}
