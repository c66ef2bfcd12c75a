/*
 * Tests for the HUD text components that check the exact strings they write into Text. Label
 * builds one object holding the component under test, optionally with a TextNumberAnimator, and
 * returns its Text. Level fills in the progress returned by a ProgressSaver, so that the score,
 * best-score and coin texts have known values. The timing tests set Time.timeScale to 0, so that
 * any counting seen there has to run in unscaled time.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class J11_HudTextsTests : EngineTest
{
	/// <summary>
	/// Both components are added while the object is still inactive, so both are in place before
	/// Make activates it.
	/// </summary>
	static Text Label<T> (bool animated, string prefix = "") where T : Component
	{
		return Make (typeof(T).Name, g => {
			Add<T> (g);
			if (animated) Add<TextNumberAnimator> (g, a => a.prefix = prefix);
		}).GetComponent<Text> ();
	}

	static Progress Level ()
	{
		var progress = Make ("Level", g => Add<ProgressSaver> (g)).GetComponent<ProgressSaver> ().GetProgress ();
		progress.score = 12500;
		progress.bestScore = 20000.4f;
		progress.time = 30;
		progress.countOfCatchedLights = 2;
		return progress;
	}

	[Fact]
	public void J11_LevelTextsShowTheCurrentProgress ()
	{
		Level ();
		var best = Label<TextLevelBestScore> (false);
		best.GetComponent<TextLevelBestScore> ().Refresh ();
		// Thousands are expected to be separated by a space, and the fraction of the best score
		// 20000.4 is expected to be dropped, giving "20 000".
		Assert.Equal ("12 500", Label<TextLevelScore> (false).text);
		Assert.Equal ("+ 180", Label<TextLevelCoins> (false).text);
		Assert.Equal ("20 000", best.text);
	}

	[Fact]
	public void NumberAnimatorCountsInUnscaledTimeFromWhatTextUtilsWrote ()
	{
		var progress = Level ();
		Time.timeScale = 0;
		var score = Label<TextLevelScore> (true);
		var coins = Label<TextLevelCoins> (true, "+ ");
		// After 0.5 s, 12500 has counted to 6 250 and the prefixed coins to "+ 90", which is
		// halfway, so the count lasts 1 s; after one more second both show their final values.
		Run (0.5f, 0.25f);
		Assert.Equal ("6 250", score.text);
		Assert.Equal ("+ 90", coins.text);
		Run (1, 0.25f);
		Assert.Equal ("12 500", score.text);
		Assert.Equal ("+ 180", coins.text);

		// After Refresh with a lower score, the count runs down from the 12 500 on screen towards
		// 2 500, so halfway it shows 7 500.
		progress.score = 2500;
		score.GetComponent<TextLevelScore> ().Refresh ();
		Run (0.5f, 0.25f);
		Assert.Equal ("7 500", score.text);
		Run (1, 0.25f);
		Assert.Equal ("2 500", score.text);
	}

	[Fact]
	public void TimersCountUpAndDownToOnTimerEndOnce ()
	{
		int ends = 0;
		// first is started before its first frame, so after the 0.5 s frame and the 75.5 s run it
		// reads one second more than up does.
		var first = Add<TextTimer> (Make ("First"), t => t.text = Add<Text> (t.gameObject));
		first.StartTimer ();
		var up = Add<TextTimer> (Make ("Up"), t => t.text = Add<Text> (t.gameObject));
		var down = Add<TextTimer> (Make ("Down"), t => {
			t.text = Add<Text> (t.gameObject);
			t.revert = true;
			t.onTimerEnd.AddListener (() => ends++);
		});
		Engine.Frame (0.5f);
		Assert.Equal ("00:00", up.text.text);
		// A reverse timer that has not been started shows its 30 s start value.
		Assert.Equal ("00:30", down.text.text);
		up.StartTimer ();
		down.StartTimer ();
		// The reverse timer stops at 00:00 and raises onTimerEnd only once, even though the run
		// goes far past its end.
		Run (75.5f, 0.5f);
		Assert.Equal ("01:15", up.text.text);
		Assert.Equal ("01:16", first.text.text);
		Assert.Equal ("00:00", down.text.text);
		Assert.Equal (1, ends);

		// A restart counts down again from 30 s, so 12 s later it shows 00:18.
		down.StartTimer ();
		Run (12, 0.5f);
		Assert.Equal ("00:18", down.text.text);
	}

	[Fact]
	public void SceneNameShowsTheLoadedScene ()
	{
		Text text = null;
		// The label is built by the scene's setup when Application.LoadLevel loads the scene, and
		// after one frame it shows the scene's name.
		Engine.AddScene ("Cave 3", () => text = Make ("Name", g => Add<TextSceneName> (Add<Text> (g).gameObject)).GetComponent<Text> ());
		Application.LoadLevel ("Cave 3");
		Engine.Frame (0.02f);
		Assert.Equal ("Cave 3", text.text);
	}

	static Subtitle Line (string key, float time)
	{
		var line = new Subtitle { localizedString = new LocalizedString (), time = time };
		// The key is written into the non-public _KEY field by reflection.
		typeof(LocalizedString).GetField ("_KEY", BindingFlags.NonPublic | BindingFlags.Instance).SetValue (line.localizedString, key);
		return line;
	}

	[Fact]
	public void SubtitlesShowEachLineForItsTimeThenClearAndLowerThePanel ()
	{
		int done = 0;
		var panel = Make ("Panel", g => Add<SubtitlesObjectUpper> (g, u => {
			u.bottomOffset = 100;
			u.speed = 2;
			u.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (50, 30);
		})).GetComponent<RectTransform> ();
		var subtitles = Make ("Subtitles", g => Add<Subtitles> (g, s => {
			s.textField = Add<Text> (g);
			s.subtitles = new List<Subtitle> { Line ("SHARE_LEVEL_SCORE_CAPTION", 2), Line ("UI_DIALOG_SHOP_SKILL_MAX", 1) };
			s.onDone.AddListener (() => done++);
		})).GetComponent<Subtitles> ();

		// The keys are expected to resolve to "My new score" (shown for 2 s) and "Max level"
		// (shown for 1 s). While a line is shown, the panel sits bottomOffset 100 above its start
		// y of 30.
		Run (0.5f, 0.5f);
		Assert.Equal ("My new score", subtitles.textField.text);
		Assert.Equal (new Vector2 (50, 130), panel.anchoredPosition);
		Run (2.5f, 0.5f);
		Assert.Equal ("Max level", subtitles.textField.text);
		// After the last line's time the text is cleared, onDone fires once and the panel is back
		// at y 30.
		Run (2, 0.5f);
		Assert.Equal ("", subtitles.textField.text);
		Assert.Equal (1, done);
		Assert.Equal (new Vector2 (50, 30), panel.anchoredPosition);
	}
}
