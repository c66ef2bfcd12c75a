/*
 * Tests the map. Level buttons lock, time-lock, become available or unlock from saved progress and
 * a locker's timer. Stars follow the best share of caught lights, chapter scores are summed, and
 * opening a level goes either straight into its scene or through a boosts dialog. MapTest clears
 * the progress and trophy caches, creates the progress folder and collects every error and
 * exception logged, so each test can assert that none were logged. Save writes a Progress file for
 * a scene directly, ahead of the objects that read it.
 */
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Base of the J21-J23 tests: fresh progress and trophy caches, main camera with fader, logged errors.
public abstract class MapTest : EngineTest
{
	protected readonly List<string> errors = new List<string> ();

	protected MapTest ()
	{
		((IDictionary)typeof (ProgressSaver).GetField ("progressesCache", BindingFlags.NonPublic | BindingFlags.Static).GetValue (null)).Clear ();
		TrophyGroupData.cachedData = null;
		FileUtils.CreateDirectory (ProgressSaver.GetFolder ());
		Application.logMessageReceived += OnLog;
	}

	public override void Dispose ()
	{
		// logMessageReceived is a static event; if the handler stayed, later tests' errors would
		// land in this list.
		Application.logMessageReceived -= OnLog;
		base.Dispose ();
	}

	void OnLog (string message, string stack, LogType type)
	{
		if (type == LogType.Exception || type == LogType.Error) {
			errors.Add (message);
		}
	}

	protected static void Save (string scene, Progress progress)
	{
		FileUtils.SaveFile (ProgressSaver.GetFileName (scene), progress);
	}

	protected static GameObject MainCamera ()
	{
		return Make ("Main Camera", go => {
			go.tag = "MainCamera";
			Add<Camera> (go);
			Add<PostLoading> (go, p => p.hider = Make ("Hider", h => Add<SpriteRenderer> (h)).GetComponent<SpriteRenderer> ());
		});
	}

	protected static T Ui<T> (string name) where T : Component
	{
		return Make (name, go => Add<T> (go)).GetComponent<T> ();
	}
}

public class J21_LevelsTests : MapTest
{
	List<string> events = new List<string> ();

	/// <summary>
	/// Makes a map level that follows the given previous level. It logs each state event with the
	/// level's name, so the order of events can be checked.
	/// </summary>
	Level MapLevel (string name, Level previous, Text timer = null)
	{
		return Make (name, go => Add<Level> (go, l => {
			l.previousLevel = previous;
			l.levelLockTimer = timer;
			l.onAvailable.AddListener (() => events.Add (name + ":available"));
			l.onLock.AddListener (() => events.Add (name + ":lock"));
			l.onTimeLock.AddListener (() => events.Add (name + ":timeLock"));
			l.onUnlock.AddListener (() => events.Add (name + ":unlock"));
		})).GetComponent<Level> ();
	}

	[Fact]
	public void J21_MapLevelsShowLockStatesStarsAndOpenTheirScene ()
	{
		Save ("Born", new Progress { time = 40, totalCountOfLights = 4, bestCountOfCatchedLights = 3 });
		Engine.AddScene ("Born", () => { });
		MainCamera ();
		var star = Ui<StarShower> ("Star2");
		star.star = StarShower.StarNumber.Number2;
		star.currentLevel = false;
		star.best = true;
		star.onActive.AddListener (() => events.Add ("star2"));
		var label = Ui<Text> ("Label");
		var born = Make ("Born", go => {
			Add<SceneChangeTrigger> (go, t => t.time = 0.5f);
			Add<Level> (go, l => { l.stars = new[] { star }; l.levelName = label; });
		}).GetComponent<Level> ();
		var begin = MapLevel ("Begin", born);
		MapLevel ("New World", begin);

		// Born's star 2 shows from its best of 3 of 4 lights. Begin follows a saved level and is
		// available; New World follows Begin, which has no save, and stays locked.
		Assert.Equal (new[] { "star2", "Begin:available", "New World:lock" }, events);
		Assert.Equal ("Born", label.text);
		Assert.Equal ("Born", born.GetComponent<SceneChangeTrigger> ().sceneName);
		born.Open ();
		// 0.6 seconds passes the trigger's 0.5-second delay.
		Run (0.6f);
		Assert.Equal ("Born", Application.loadedLevelName);
		Assert.Empty (errors);
	}

	[Fact]
	public void LockedLevelCountsDownThenUnlocksOnce_ProgressLockComesFirst_OpenGoesThroughBoostsDialog ()
	{
		Engine.AddScene ("Rain", () => Make ("Locker", go => Add<LevelLocker> (go, l => l.lockTime = 2)));
		Application.LoadLevel ("Rain");
		Object.FindObjectOfType<LevelLocker> ().Lock ();
		var note = UM_NotificationController.Instance.scheduled [0];
		// Locking schedules a notification titled after the scene, due in lockTime seconds.
		Assert.Equal ("Rain unlocked/2", note.title + "/" + note.seconds);
		Assert.True (LevelLocker.IsLocked ("Rain"));
		Assert.False (LevelLocker.IsLocked ("Fall"));

		var timer = Ui<Text> ("Timer");
		var rain = MapLevel ("Rain", null, timer);
		MapLevel ("Rain", MapLevel ("Fall", null));
		// The first Rain has no previous level and shows its time lock. The second follows Fall,
		// which is available but has no save, and shows a plain lock instead of the time lock.
		Assert.Equal (new[] { "Rain:timeLock", "Fall:available", "Rain:lock" }, events);
		Engine.Frame (0.1f);
		Assert.True (timer.gameObject.activeSelf);
		Assert.StartsWith ("00:00:0", timer.text);
		Assert.DoesNotContain ("Rain:unlock", events);
		// The lock runs on the real clock, so the test waits past its 2 seconds.
		Thread.Sleep (2100);
		Engine.Frame (0.1f);
		Engine.Frame (0.1f);
		// The second frame checks that unlock fires only once.
		Assert.Single (events, "Rain:unlock");
		Assert.False (timer.gameObject.activeSelf);
		Assert.False (LevelLocker.IsLocked ("Rain"));

		var changer = Ui<SceneChangeTrigger> ("Play");
		var dialog = Make ("Boosts", go => { Add<Dialog> (go); go.SetActive (false); }).GetComponent<Dialog> ();
		rain.boostsDialog = dialog;
		rain.boostsSceneChanger = changer;
		rain.Open ();
		// With a boosts dialog set, Open shows the dialog and points its scene changer at the
		// level.
		Assert.True (dialog.gameObject.activeSelf);
		Assert.Equal ("Rain", changer.sceneName);
	}

	[Fact]
	public void StarsFollowBestShareOfLights_ChapterScoresSumBestScoresRounded ()
	{
		Save ("Born", new Progress { totalCountOfLights = 10, bestCountOfCatchedLights = 3, bestScore = 10.4f });
		Save ("Begin", new Progress { totalCountOfLights = 10, bestCountOfCatchedLights = 5, bestScore = 10.4f });
		Save ("Help", new Progress { totalCountOfLights = 10, bestCountOfCatchedLights = 10, bestScore = 7 });
		Save ("Fall", new Progress { time = 9, bestCountOfCatchedLights = 0, bestScore = 1 });
		var shown = new List<string> ();
		foreach (var scene in new[] { "Born", "Begin", "Help", "Fall" }) {
			var stars = new GameObject[3];
			var go = Make ("Stars", g => Add<LevelStars> (g, s => { s.sceneName = scene; s.stars = stars; }));
			for (int i = 0; i < 3; i++) {
				stars [i] = Make ("Star", null, go.transform);
			}
			go.GetComponent<LevelStars> ().Show ();
			shown.Add (string.Join ("", System.Array.ConvertAll (stars, s => s.activeSelf ? "*" : "-")));
		}
		// 3 of 10 lights gives one star, 5 of 10 two, and 10 of 10 three. Fall, with no lights,
		// shows none.
		Assert.Equal (new[] { "*--", "**-", "***", "---" }, shown);

		var map = new GameObject ("Map");
		// 21 is 10.4 + 10.4 = 20.8, rounded after summing; rounding each score first would give
		// 20. The total 29 is 20.8 + 7 + 1 = 28.8, rounded.
		Assert.Equal (21f, ChapterUtils.LoadChapterScore (map, "leaderboard_chapter_1"));
		Assert.Equal (29f, ChapterUtils.LoadAllChaptersScore (map));
		Assert.True (ChapterUtils.IsLevelFromChapter ("Help", LeaderboardId.Chapter2));
		// The level name match is case-sensitive.
		Assert.False (ChapterUtils.IsLevelFromChapter ("help", LeaderboardId.Chapter2));
	}
}
