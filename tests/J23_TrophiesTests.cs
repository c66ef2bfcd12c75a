/*
 * Tests trophy behaviour against a saved Progress record: the animated group shown after a level,
 * the three catch rules, the loaded and saved trophy map, and the level-menu widgets and text
 * counters. Each test that reads trophies first saves the "Born" progress from Born, because the
 * components look it up by scene name. Prefab and Icon build a visualizer with three hidden
 * Animator icons, which the group visualizers instantiate and reveal.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using T = TrophyData.Type;

public class J23_TrophiesTests : MapTest
{
	/// <summary>
	/// Best time 45.4 with no deaths and 2 of 3 souls caught. This catches the Time (45) and
	/// DontDie trophies but not Souls, which is why the shower expects win, win, fail.
	/// </summary>
	static Progress Born ()
	{
		return new Progress { time = 50, bestTime = 45.4f, bestCountOfDeath = 0, totalCountOfCachedLights = 2, totalCountOfLights = 3 };
	}

	/// <summary>
	/// Makes a child of parent holding a component C, deactivates it and returns the component. The
	/// tests then check which icon a visualizer turned on.
	/// </summary>
	static C Icon<C> (string name, GameObject parent) where C : Component
	{
		var go = Make (name, g => Add<C> (g), parent.transform);
		go.SetActive (false);
		return go.GetComponent<C> ();
	}

	/// <summary>
	/// A Trophy object whose TrophyVisualizer carries the win and fail trigger names and three
	/// inactive icons.
	/// </summary>
	static GameObject Prefab ()
	{
		return Make ("Trophy", go => {
			Add<RectTransform> (go);
			Add<TrophyVisualizer> (go, v => {
				v.startWin = "win";
				v.startFail = "fail";
				v.time = Icon<Animator> ("Time", go);
				v.noDeath = Icon<Animator> ("NoDeath", go);
				v.souls = Icon<Animator> ("Souls", go);
			});
		});
	}

	[Fact]
	public void J23_TrophyShowerRevealsThePlayedLevelsTrophiesOneByOne ()
	{
		// The group finds this progress through its sceneName, so it must be saved before the
		// component is added.
		Save ("Born", Born ());
		var group = Make ("Trophies", go => Add<TrophyGroupVisualizer> (go, g => {
			g.sceneName = "Born";
			g.trophyVisualizer = Prefab ();
			g.showFirstDelay = g.showNextDelay = 0.5f;
			g.sendAnalytics = true;
		}));
		var shown = group.GetComponentsInChildren<TrophyVisualizer> ();
		// Visualizer i shows trophy i, so the icons expected active are Time on the first, NoDeath
		// on the second and Souls on the third; the others stay hidden, as the next checks show
		// for the first.
		var icons = new[] { shown [0].time, shown [1].noDeath, shown [2].souls };
		Assert.All (icons, a => Assert.True (a.gameObject.activeSelf));
		Assert.False (shown [0].souls.gameObject.activeSelf);
		Assert.Contains (":OnGotTrophy:Trophies:Born", GameAnalyticsSDK.GameAnalytics.lastEvent);
		// With showFirstDelay 0.5, only the first icon has a trigger after 0.52 s. The second, due
		// 0.5 s later, is still empty, which gives "win|".
		Run (0.52f);
		Assert.Equal ("win|", string.Join ("|", icons [0].triggers) + "|" + string.Join ("", icons [1].triggers));
		// By 1.62 s all three have fired, at 0.5, 1.0 and 1.5 s. Souls fails because 2 of 3 souls
		// were caught.
		Run (1.1f);
		Assert.Equal (new[] { "win", "win", "fail" }, Array.ConvertAll (icons, a => Assert.Single (a.triggers)));
		Assert.Empty (errors);
	}

	[Fact]
	public void TrophyRules_TimeRoundsBestTime_DontDieCountsDeaths_SoulsNeedAllAndSome_NoneBeforeDone ()
	{
		// A best time of 45.4 catches a Time target of 45 and 45.6 does not, so the best time is
		// compared after rounding.
		var time = new TrophyData { type = T.Time, value = 45 };
		var dontDie = new TrophyData { type = T.DontDie };
		var souls = new TrophyData { type = T.Souls };
		var p = Born ();
		p.totalCountOfCachedLights = 3;
		Assert.True (time.Catched (p) && dontDie.Catched (p) && souls.Catched (p));
		p.bestTime = 45.6f;
		p.bestCountOfDeath = 1;
		p.totalCountOfCachedLights = 2;
		Assert.False (time.Catched (p) || dontDie.Catched (p) || souls.Catched (p));
		// No lights at all (0 of 0) does not catch Souls, and a progress with no time catches
		// nothing, even with zero deaths.
		Assert.False (souls.Catched (new Progress { time = 5 }));
		Assert.False (dontDie.Catched (new Progress { bestCountOfDeath = 0 }));
		// With no progress bound, the parameterless Catched is false; the single error the last
		// line expects comes from this call.
		Assert.False (time.Catched ());
		Assert.Single (errors);
	}

	[Fact]
	public void TrophyMapHoldsEveryChapterScene_LoadBindsProgress_SaveWritesTheShippedMap ()
	{
		Save ("Born", Born ());
		var map = TrophyGroupData.Load ();
		var scenes = ChapterUtils.LoadAllChaptersSceneNames ();
		Assert.Equal (scenes.Length, map.Count);
		foreach (var scene in scenes) {
			var trophies = map [scene].trophies;
			Assert.Equal (new[] { T.Time, T.DontDie, T.Souls }, trophies.ConvertAll (t => t.type));
			Assert.True (trophies [0].value > 0 && trophies [1].value == 0);
		}
		Assert.Equal (new[] { true, true, false }, map ["Born"].trophies.ConvertAll (t => t.Catched ()));
		// Load returns the same cached map object each time, and null for a scene that is not in
		// it.
		Assert.Same (map, TrophyGroupData.Load ());
		Assert.Null (TrophyGroupData.Load ("Nowhere"));

		// Save writes relative to the working directory. The test switches to dataPath and
		// restores the old directory in finally, even if Save throws.
		string cwd = Directory.GetCurrentDirectory (), saved = Path.Combine (dataPath, "Assets/MelveNia/Resources/Trophy");
		Directory.CreateDirectory (saved);
		Directory.SetCurrentDirectory (dataPath);
		try {
			TrophyGroupData.Save (map);
		} finally {
			Directory.SetCurrentDirectory (cwd);
		}
		// The written file must equal the shipped Resources asset, with ".txt" added to its name.
		Assert.Equal (Resources.Load<TextAsset> ("Trophy/trophyMap.json").text, File.ReadAllText (Path.Combine (saved, "trophyMap.json.txt")));
	}

	[Fact]
	public void LevelMenuIconsGroupTextsAndAmountsShowCaughtTrophies ()
	{
		Save ("Born", Born ());
		// All three icons share this label and Play trigger. They read the level from the label
		// and set the trigger's sceneName.
		var label = Ui<Text> ("Level");
		label.text = "Born";
		var play = Ui<SceneChangeTrigger> ("Play");
		var alphas = "";
		// index gives each lambda its own copy of the loop value.
		for (int i = 0; i < 3; i++) {
			int index = i;
			var icon = Make ("Icon", go => Add<TrophyLevelMenuVisualizer> (go, v => {
				v.trophyIndex = index;
				v.levelName = label;
				v.changeSceneTrigger = play;
				v.time = Icon<CanvasRenderer> ("Time", go).gameObject;
				v.noDeath = Icon<CanvasRenderer> ("NoDeath", go).gameObject;
				v.souls = Icon<CanvasRenderer> ("Souls", go).gameObject;
			})).GetComponent<TrophyLevelMenuVisualizer> ();
			alphas += icon.TrophyGameObject ().activeSelf + ":" + icon.TrophyGameObject ().GetComponent<CanvasRenderer> ().GetAlpha () + " ";
		}
		// Caught trophies show at alpha 1. The uncaught Souls icon is still active but dimmed to
		// 0.2.
		Assert.Equal ("True:1 True:1 True:0.2 ", alphas);
		Assert.Equal ("Born", play.sceneName);
		// Takes the scene from the label, points the Replay trigger at it and creates one
		// visualizer per trophy, 3 for Born.
		var auto = Make ("Auto", go => Add<TrophyGroupVisualizerAuto> (go, g => { g.levelName = label; g.changeSceneTrigger = Ui<SceneChangeTrigger> ("Replay"); g.trophyVisualizer = Prefab (); })).GetComponent<TrophyGroupVisualizerAuto> ();
		Assert.Equal ("Born 3", auto.changeSceneTrigger.sceneName + " " + auto.GetComponentsInChildren<TrophyVisualizer> ().Length);

		Func<T, string> text = type => Make ("Text", go => Add<TrophyText> (go, t => { t.sceneName = "Born"; t.type = type; })).GetComponent<Text> ().text;
		// Time shows the rounded best against its target, DontDie shows the death count 0, and
		// Souls shows caught over total lights.
		Assert.Equal ("45 / 60|0|2 / 3", text (T.Time) + "|" + text (T.DontDie) + "|" + text (T.Souls));

		var chapter = Make ("Chapter", go => Add<TextTrophyAmount> (go, t => t.divider = "/")).GetComponent<Text> ();
		var all = Make ("All", go => Add<TextTrophyAmount> (go, t => { t.divider = "/"; t.showAll = true; })).GetComponent<Text> ();
		// The counters fill in after a frame. The plain one counts the current chapter's trophies
		// and showAll counts all chapters; both have 2 caught, from Born.
		Engine.Frame (0.02f);
		Assert.Equal ("2/60 2/126", chapter.text + " " + all.text);
		Assert.Empty (errors);
	}
}
