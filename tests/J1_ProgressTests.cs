/*
 * Tests level progress. A scene built like a game level runs and counts collisions, deaths,
 * pauses, restarts and caught souls, saves them to a file per scene, and reads them back after a
 * reset. LevelTest registers and loads the scene; Play must run before any test reads player, soul
 * or saver. A later run merges its values with the saved bests and lifetime totals. Score, coins
 * and stars are derived from a single Progress, and an unreadable file yields a fresh one.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>A level scene as the game holds it: camera with hider, player, two souls, ProgressSaver.</summary>
public abstract class LevelTest : EngineTest
{
	protected GameObject player, body, wing, soul, soul2, cam;
	protected ProgressSaver saver;

	/// <summary>
	/// Registers a scene whose build makes the level, then loads it at once. extra runs on the
	/// level object before the ProgressSaver is added, so whatever it makes is already there.
	/// </summary>
	protected void Play (string scene, Action<GameObject> extra = null)
	{
		Engine.AddScene (scene, () => Make ("Level", level => {
			cam = Make ("Cam", c => {
				c.tag = "MainCamera";
				c.transform.position = new Vector3 (0, 0, -10);
				Add<Camera> (c);
				Add<PostLoading> (c, p => p.hider = Add<SpriteRenderer> (Make ("Hider", null, c.transform)));
			});
			player = Make ("Player", p => {
				p.tag = "Player";
				Add<Collider2D> (p);
				Add<PlayerEngine> (p, e => e.direction = Add<CustomInput> (p, i => i.maxSpeed = 10));
				var died = Add<DiedEvent> (p, d => d.enabled = false);
				body = Make ("Body", null, p.transform);
				wing = Make ("Wing", w => Add<Rigidbody2D> (w, r => r.isKinematic = true), body.transform);
				Add<Life> (p, l => { l.diedEvent = died; l.removebleColliders2D = new[] { Add<Collider2D> (wing) }; });
				Add<SoulCatcher> (p);
				Add<CollisionDetector> (p);
				Add<DynamicObject> (p);
			});
			soul = Soul ();
			soul2 = Soul ();
			if (extra != null) {
				extra (level);
			}
			saver = Add<ProgressSaver> (level, s => {
				s.characters = new[] { player };
				s.souls = new List<SoulActor> { soul.GetComponent<SoulActor> (), soul2.GetComponent<SoulActor> () };
			});
		}));
		Application.LoadLevel (scene);
	}

	static GameObject Soul ()
	{
		return Make ("Soul", s => { s.tag = "Soul"; Add<Collider2D> (s); Add<SoulActor> (s); });
	}

	protected static void Hit (GameObject receiver, GameObject other)
	{
		receiver.SendMessage ("OnTriggerEnter2D", other.GetComponent<Collider2D> ());
	}

	/// <summary>
	/// Progress of the level that is currently being tracked.
	/// </summary>
	protected Progress Now { get { return ProgressSaver.current.GetProgress (); } }
}

public class J1_ProgressTests : LevelTest
{
	[Fact]
	public void J1_RunIsCountedSavedAndReadBackInALaterRun ()
	{
		Play ("J1Lvl");
		Run (2, 0.5f);
		// One collision with the wing counts as one collision.
		player.SendMessage ("OnCollisionEnter2D", new Collision2D (wing.GetComponent<Collider2D> ()));
		player.GetComponent<Life> ().Die ();
		PauseMenu.onPauseActivationComplete ();
		Hit (player, soul);
		// Leaving and then reloading the level counts as one restart.
		Loading.LoadLevel ("Elsewhere");
		Loading.LoadLevel ("J1Lvl");
		// Ends tracking and writes the file under the data path, which the next assert checks.
		saver.CompleteTracking ();
		Assert.True (File.Exists (Path.Combine (dataPath, "levelProgress20", "J1Lvl.evil_data")));

		Engine.Reset ();
		Assert.Equal (new List<string> { "J1Lvl" }, ProgressSaver.GetSavedSceneNames ());
		// After the reset, both ways of reading must give the same values.
		foreach (Progress p in new[] { ProgressSaver.Load ("J1Lvl"), ProgressSaver.ForceLoad ("J1Lvl") }) {
			Assert.Equal (new object[] { "J1Lvl", 2f, 1, 1, 1, 1, 1, 1, 2 },
				new object[] { p.sceneName, p.time, p.countOfCollision, p.countOfDeath, p.countOfPauseUsage, p.countOfRestartUsage, p.countOfCatchedLights, p.totalCountOfCachedLights, p.totalCountOfLights });
			Assert.Equal (1500 + 11800 + 9000, p.score);
			Assert.Equal (p.score, p.bestScore);
		}
	}

	[Fact]
	public void LaterRunMergesBestsAndLifetimeSouls ()
	{
		Play ("J1Merge");
		Run (2, 0.5f);
		Hit (player, soul);
		Hit (player, soul2);
		saver.CompleteTracking ();
		float firstScore = ProgressSaver.Load ("J1Merge").score;

		Engine.Reset ();
		Play ("J1Merge");
		Run (1, 0.5f);
		player.GetComponent<Life> ().Die ();
		Hit (player, soul);
		saver.CompleteTracking ();
		// Load returns the same object the saver is tracking.
		Assert.Same (Now, ProgressSaver.Load ("J1Merge"));
		Progress p = ProgressSaver.ForceLoad ("J1Merge");
		// Bests keep the better value of the two runs: time 1 over 2, catches 2 over 1, deaths 0
		// over 1, and the first score. Lifetime caught souls add up: 2 + 1 = 3.
		Assert.Equal (new object[] { 1f, 3, 2, 0, firstScore, 3, 1 },
			new object[] { p.bestTime, p.totalCountOfCachedLights, p.bestCountOfCatchedLights, p.bestCountOfDeath, p.bestScore, p.CountOfStars (true), p.CountOfStars () });
		Assert.True (p.score < firstScore);
	}

	[Fact]
	public void ScoreCoinsAndStarsFollowTheirRules ()
	{
		var p = new Progress { countOfCatchedLights = 3, totalCountOfLights = 4, time = 130, countOfDeath = 12 };
		Assert.Equal (4500, p.CalculateScore ());
		Assert.Equal (195, p.CalculateCoins ());
		Assert.Equal (2, p.CountOfStars ());
		p.countOfCatchedLights = 1;
		Assert.Equal (1, p.CountOfStars ());
		p.time = 0;
		// With no time, coins are 0 whatever else was done.
		Assert.Equal (0, p.CalculateCoins ());
		Assert.Equal (0, new Progress ().CountOfStars ());
		// A level with no lights and a non-zero time still gets three stars.
		Assert.Equal (3, new Progress { time = 5 }.CountOfStars ());
	}

	[Fact]
	public void DamagedFileReadsAsFreshProgress ()
	{
		Directory.CreateDirectory (ProgressSaver.GetFolder ());
		File.WriteAllBytes (ProgressSaver.GetFileName ("J1Bad"), new byte[] { 0, 1, 2, 3, 4, 5, 6, 7 });
		Progress p = ProgressSaver.Load ("J1Bad");
		// The fresh progress is cached, so a second Load returns the same object.
		Assert.Same (p, ProgressSaver.Load ("J1Bad"));
		Assert.Equal (new object[] { "J1Bad", 0f, 0, float.MaxValue }, new object[] { p.sceneName, p.time, p.totalCountOfCachedLights, p.bestTime });
		FileUtils.SaveFile (ProgressSaver.GetFileName ("J1Bad"), new System.Random ()); // not serializable: the file stays
		Assert.Equal (8, new FileInfo (ProgressSaver.GetFileName ("J1Bad")).Length);
	}
}
