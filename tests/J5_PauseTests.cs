/*
 * Drives a level's pause through Escape presses and direct PauseMenu.OnChange calls, and checks
 * the menu and HUD objects, the Unity time scale, TimeUtils and the pause events. Build must run
 * first in each test, because it creates the objects and resets the static event fields that the
 * assertions count.
 */
using UnityEngine;
using Xunit;

public class J5_PauseTests : EngineTest
{
	GameObject menu, hud;
	PauseMenu pause;
	TimeUtils time;

	// A level's TimeUtils, ProgressSaver and PauseMenu showing a menu and hiding the HUD in pause.
	void Build ()
	{
		// The events are static and outlive a test, so handlers added by an earlier test would
		// otherwise add to the counts here.
		PauseMenu.onPauseActivationStart = null;
		PauseMenu.onPauseActivationComplete = null;
		Make ("TimeUtils", g => time = Add<TimeUtils> (g));
		Make ("Level", g => Add<ProgressSaver> (g));
		menu = Make ("Menu");
		hud = Make ("Hud");
		Make ("Pause", g => pause = Add<PauseMenu> (g, p => {
			p.activateInPauseObjects = new[] { menu };
			p.deactivateInPauseObjects = new[] { hud };
		}));
	}

	static void Escape ()
	{
		// The key is held for one frame and then released, so the menu sees a single press and
		// toggles once.
		Engine.PressKey (KeyCode.Escape);
		Engine.Frame (0.02f);
		Engine.ReleaseKey (KeyCode.Escape);
	}

	void AssertPaused (bool paused, float scale)
	{
		Assert.Equal (paused, menu.activeSelf);
		Assert.Equal (!paused, hud.activeSelf);
		Assert.Equal (scale, Time.timeScale);
	}

	[Fact]
	public void J5_EscapePausesAndResumesTime ()
	{
		Build ();
		AssertPaused (false, 1);
		Escape ();
		// 1.1 s is just past the ease, which the next test shows finishing between 0.5 and 1.1 s.
		Run (1.1f);
		AssertPaused (true, 0);
		Escape ();
		Run (1.1f);
		AssertPaused (false, 1);
	}

	[Fact]
	public void OnChangeEasesInUnscaledTimeFiresEventsCountsPauseAndZeroSlowingSwitchesAtOnce ()
	{
		Build ();
		int started = 0, completed = 0;
		PauseMenu.onPauseActivationStart += () => started++;
		PauseMenu.onPauseActivationComplete += () => completed++;
		// The start event and the menu switch happen inside the call itself, before any frame
		// runs.
		pause.OnChange ();
		Assert.Equal (1, started);
		Assert.True (menu.activeSelf);
		Run (0.5f);
		// Halfway through the roughly one-second ease, the scale sits near 0.5 in both TimeUtils
		// and Time.
		Assert.InRange (time.timeScale, 0.4f, 0.6f);
		Assert.InRange (Time.timeScale, 0.4f, 0.6f);
		Assert.Equal (0, completed);
		Run (0.6f);
		Assert.Equal (0f, Time.timeScale);
		Assert.Equal (1, completed);
		Assert.Equal (1, ProgressSaver.current.GetProgress ().countOfPauseUsage);
		pause.OnChange ();
		// Resuming eases back the same way, but the asserts below show that neither event fires on
		// the way out.
		Run (0.5f);
		Assert.InRange (Time.timeScale, 0.4f, 0.6f);
		Run (0.6f);
		AssertPaused (false, 1);
		Assert.Equal (1, started);
		Assert.Equal (1, completed);
		// With no slowing, the call reaches scale 0 and fires the completion event at once, while
		// the HUD swap and Time.timeScale need one frame.
		pause.timeSlowing = 0;
		pause.OnChange ();
		Assert.Equal (0f, time.timeScale);
		Assert.Equal (2, completed);
		Engine.Frame (0.02f);
		AssertPaused (true, 0);
		pause.OnChange ();
		Engine.Frame (0.02f);
		AssertPaused (false, 1);
	}

	[Fact]
	public void TimeUtilsClampsRevertsAndEscapeCanBeOff ()
	{
		Build ();
		// With escape off, the key press must leave the game running.
		pause.escape = false;
		Escape ();
		Run (1.1f);
		AssertPaused (false, 1);
		// 250 is clamped down to 100 and -3 up to 0.
		time.SetTimeScale (250);
		Engine.Frame (0.02f);
		Assert.Equal (100f, Time.timeScale);
		time.SetTimeScale (-3);
		Engine.Frame (0.02f);
		Assert.Equal (0f, Time.timeScale);
		time.RevertTimeScale ();
		Engine.Frame (0.02f);
		Assert.Equal (1f, Time.timeScale);
	}
}
