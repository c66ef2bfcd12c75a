/*
 * Tests scene loading and fades. Scenes registers "A", with a camera whose PostLoading fades a
 * hider sprite and an exit SceneChangeTrigger, and "B", which counts its builds. Fades take about
 * a second, so tests wait 1.1 s for one to finish and expect alpha near 0.5 at 0.5 s. The tests
 * drive Loading, PostLoading, SceneChangeTrigger and TeleportTrigger through Run and read the
 * hider's alpha through Alpha.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class J4_SceneLoadingTests : EngineTest
{
	int builtA, builtB;
	SceneChangeTrigger trigger;

	// Scene "A": camera with its PostLoading hider and a SceneChangeTrigger; "B" counts its loads.
	void Scenes (Action<SceneChangeTrigger> setUp)
	{
		// These are static events, so handlers left by an earlier test are dropped first.
		Loading.onPreLoadingScene = null;
		Loading.onLoadingScene = null;
		Engine.AddScene ("A", () => {
			builtA++;
			Cam ();
			Make ("Exit", g => trigger = Add<SceneChangeTrigger> (g, setUp));
		});
		Engine.AddScene ("B", () => { builtB++; Cam (); });
		Application.LoadLevel ("A");
	}

	static PostLoading Cam (Action<PostLoading> setUp = null)
	{
		PostLoading post = null;
		Make ("Main Camera", g => {
			g.tag = "MainCamera";
			Add<Camera> (g);
			// The hider is a child sprite of the camera whose alpha carries the fade.
			post = Add<PostLoading> (g, p => p.hider = Add<SpriteRenderer> (Make ("Hider", null, g.transform)));
			setUp?.Invoke (post);
		});
		return post;
	}

	static float Alpha { get { return Camera.main.GetComponent<PostLoading> ().hider.color.a; } }

	static Collider2D Body ()
	{
		return Add<Collider2D> (Make ("Player"));
	}

	[Fact]
	public void J4_ExitContactFadesOutAndLoadsTheTargetScene ()
	{
		Scenes (t => t.sceneName = "B");
		// Waits for the scene's fade-in to finish before touching the exit.
		Run (1.1f);
		trigger.SendMessage ("OnTriggerEnter2D", Body ());
		Run (0.5f);
		Assert.InRange (Alpha, 0.4f, 0.6f);
		Run (0.6f);
		Assert.Equal ("B", Application.loadedLevelName);
		Assert.Equal (1, builtB);
	}

	[Fact]
	public void LoadLevelFadesInUnscaledTimeFiresListenersOnceAndNewSceneRestoresTime ()
	{
		Scenes (t => t.sceneName = "B");
		Run (1.1f);
		var pre = new List<string> ();
		var on = new List<string> ();
		Loading.onPreLoadingScene += s => pre.Add (s);
		Loading.onLoadingScene += s => on.Add (s);
		// The fade still advances with timeScale 0, so loading runs on unscaled time.
		Time.timeScale = 0;
		Loading.LoadLevel ("B");
		// onPreLoadingScene fires at once; onLoadingScene fires only when the fade-out ends.
		Assert.Equal (new[] { "B" }, pre);
		Run (0.5f);
		Assert.InRange (Alpha, 0.4f, 0.6f);
		Assert.Empty (on);
		Run (0.6f);
		Assert.Equal (new[] { "B" }, on);
		// Both events are cleared after the load, so each listener fires once.
		Assert.Null (Loading.onPreLoadingScene);
		Assert.Null (Loading.onLoadingScene);
		Assert.Equal (1, builtB);
		Assert.Equal (1f, Time.timeScale);
	}

	[Fact]
	public void AsyncLoadShowsLoadingSceneForTheDelayThenTheTarget ()
	{
		Scenes (t => t.sceneName = "B");
		Engine.AddScene ("LoadingShower", () => { Cam (); Make ("Loader", g => Add<Loading> (g)); });
		// With a 0.2 s delay and the async flag, LoadingShower appears first and stays through 2
		// s, and B follows by 2.5 s.
		Loading.LoadLevel ("B", 0.2f, true);
		Run (0.3f);
		Assert.Equal ("LoadingShower", Application.loadedLevelName);
		Run (1.7f);
		Assert.Equal ("LoadingShower", Application.loadedLevelName);
		Run (0.5f);
		Assert.Equal ("B", Application.loadedLevelName);
		Assert.Equal (1, builtB);
	}

	[Fact]
	public void PostLoadingStopsTimeWhileHiderAndSongFadeIn ()
	{
		AudioSource song = null;
		// isStopTime holds timeScale at 0 while the hider fades out and the disabled song is
		// enabled and fades up with it.
		Engine.AddScene ("C", () => Cam (p => {
			p.isStopTime = true;
			p.song = song = Add<AudioSource> (p.gameObject, s => s.enabled = false);
		}));
		Application.LoadLevel ("C");
		Run (0.52f);
		Assert.Equal (0f, Time.timeScale);
		Assert.InRange (Alpha, 0.4f, 0.6f);
		Assert.InRange (song.volume, 0.4f, 0.6f);
		Assert.True (song.enabled);
		Run (0.6f);
		Assert.Equal (0f, Alpha);
		Assert.Equal (1f, song.volume);
		Assert.Equal (1f, Time.timeScale);
	}

	[Fact]
	public void RestartTriggerEntersNowFadesSongFiresEventsAndReloadsCurrentScene ()
	{
		int entered = 0, exited = 0;
		Scenes (t => {
			t.isRestart = true;
			t.sceneName = "B";
			t.time = 0.5f;
			t.song = Add<AudioSource> (t.gameObject);
			t.onTrigger += () => entered++;
			t.onExit += () => exited++;
		});
		Run (1.1f);
		var song = trigger.song;
		// enterNow makes the trigger enter on its next update, and the flag is then cleared.
		trigger.enterNow = true;
		Run (0.28f);
		Assert.Equal (1, entered);
		Assert.False (trigger.enterNow);
		// The song fades down over the 0.5 s time.
		Assert.InRange (song.volume, 0.4f, 0.6f);
		Assert.Equal (0, exited);
		Run (0.3f);
		Assert.Equal (1, entered);
		Assert.Equal (1, exited);
		// isRestart reloads the current scene A instead of B, and onExit fires once when it
		// leaves.
		Assert.Equal (2, builtA);
		Assert.Equal (0, builtB);
	}

	[Fact]
	public void AutoActivationEntersAfterItsDelayInScaledTime ()
	{
		Scenes (t => {
			t.sceneName = "B";
			t.autoActivation = true;
			t.autoActivationDelay = 1;
			t.time = 0;
		});
		// At timeScale 0.5, the 1 s delay takes 2 s of real time: not yet at 1.9 s, done by 2.2 s.
		Time.timeScale = 0.5f;
		Run (1.9f);
		Assert.Equal (0, builtB);
		Run (0.3f);
		Assert.Equal (1, builtB);
	}

	[Fact]
	public void TeleportMovesAfterTheFadeOrAtOnce ()
	{
		Cam ();
		Run (1.1f);
		var target = Make ("Target").transform;
		target.position = new Vector3 (5, 1, 0);
		var teleport = Add<TeleportTrigger> (Make ("Teleport"), t => t.target = target);
		var body = Body ();
		var dgtt = Add<DontGoThroughThings> (body.gameObject);
		teleport.SendMessage ("OnTriggerEnter2D", body);
		Run (0.1f);
		Assert.InRange (Alpha, 0.3f, 0.6f);
		// At 0.1 s the hider is still fading in and the body has not moved; the move happens once
		// the hider is covering, by 0.24 s.
		Assert.Equal (Vector3.zero, body.transform.position);
		Run (0.14f);
		Assert.Equal (target.position, body.transform.position);
		// DontGoThroughThings is enabled again after the move.
		Assert.True (dgtt.enabled);
		Run (1.1f);
		Assert.Equal (0f, Alpha);
		body.transform.position = Vector3.zero;
		// With hideAndShow off, a collision teleports at once with no fade.
		teleport.hideAndShow = false;
		teleport.SendMessage ("OnCollisionEnter2D", new Collision2D (body));
		Assert.Equal (target.position, body.transform.position);
	}
}
