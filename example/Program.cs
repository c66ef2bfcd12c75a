/*
 * Plays the level "Born" once as a script, with no physics. Main registers a builder for "Born"
 * and an empty "Begin", then loads Born. It then alternates Play, which advances the engine in
 * 0.05 s frames, with direct acts: key presses, moved transforms, and Touch, which hands a trigger
 * contact to both objects. BuildBorn makes each object inactive, wires its components and then
 * activates it, filling the static fields that Main later reads. Each Step prints state read back
 * from those objects, and the run ends with Born's stored progress and the wallet.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: does the host's part for the level "Born". It builds the scene's objects in code with
/// the game's components, plays it frame by frame, delivers the contacts and prints what happens.
/// </summary>
static class Program
{
	const float FRAME = 0.05f;

	/// <summary>
	/// Set by BuildBorn; Main's steps read them once Born is loaded.
	/// </summary>
	static GameObject player, wing, soul, checkPoint, box, killer, exit;

	static void Main ()
	{
		// Falls back to a born-example folder under the temp directory when the variable is unset
		// or empty, before the save path is printed.
		if (string.IsNullOrEmpty (Environment.GetEnvironmentVariable ("PERSISTENT_DATA_PATH"))) {
			Environment.SetEnvironmentVariable ("PERSISTENT_DATA_PATH", Path.Combine (Path.GetTempPath (), "born-example"));
		}
		Console.WriteLine ("Saving under " + Application.persistentDataPath);

		Engine.AddScene ("Born", BuildBorn);
		// Begin is empty because it only has to exist, so that the exit's scene change to it can
		// load.
		Engine.AddScene ("Begin", () => { });
		Application.LoadLevel ("Born");
		Play (1.5f, "Level " + Application.loadedLevelName + " starts; the hider fades in");

		// Per BuildBorn's wiring, Space reaches FlyButton's onDown, which sets the input to (1,
		// 1). PlayerEngine then eases x toward speed 5 and y toward power 10, and once the
		// velocity's length passes maxSpeed 10 it is scaled back to 10.
		Engine.PressKey (KeyCode.Space);
		Play (1f, "Fly key held");
		Step ("Player velocity " + player.GetComponent<Rigidbody2D> ().velocity);

		Touch (player, soul);
		Step ("Soul caught: " + ProgressSaver.current.GetProgress ().countOfCatchedLights + " of " + ProgressSaver.current.GetProgress ().totalCountOfLights);

		Touch (player, checkPoint);
		Step ("Checkpoint reached: " + CheckPointRespawn.lastRespawn.name);

		// onUp sets the input to (1, 0): x keeps easing toward 5 while y eases toward 0 at the
		// ySmoothFalling rate.
		Engine.ReleaseKey (KeyCode.Space);
		Play (0.5f, "Fly key released");
		Step ("Player velocity " + player.GetComponent<Rigidbody2D> ().velocity);
		// No physics here: the host moves the bodies as the flight and a push would.
		player.transform.position = new Vector3 (12, 3, 0);
		// The box starts at (10, 0); moving it lets the later step show whether the checkpoint's
		// revertables put it back.
		box.transform.position = new Vector3 (14, -1, 0);
		Step ("Player moved to " + player.transform.position + ", box pushed to " + box.transform.position);

		// Touch ignores positions; the player sits on the spikes at (12, 3) only so the printout
		// matches.
		Touch (player, killer);
		Life life = player.GetComponent<Life> ();
		Step ("Killed: heal " + life.heal + ", alive " + life.IsAlive () + ", wing detached " + !wing.GetComponent<Rigidbody2D> ().isKinematic + ", DiedEvent enabled " + player.GetComponent<DiedEvent> ().enabled + ", deaths " + ProgressSaver.current.GetProgress ().countOfDeath);

		Play (1.5f, "The camera hides and the player respawns");
		Step ("Player at " + player.transform.position + ", heal " + life.heal + ", wing detached " + !wing.GetComponent<Rigidbody2D> ().isKinematic + ", box back at " + box.transform.position + ", camera at " + Camera.main.transform.position);

		player.transform.position = new Vector3 (30, 0, 0);
		Touch (player, exit);
		// The exit's onTrigger runs saver.CompleteTracking and then coins.Increase, in the order
		// BuildBorn added them.
		Play (2f, "End reached; the level is completed and the next scene loads");
		Step ("Loaded scene: " + Application.loadedLevelName);

		Progress saved = ProgressSaver.ForceLoad ("Born");
		Step (string.Format ("Saved progress of Born: time {0:0.00} s, deaths {1}, souls {2} of {3} (lifetime {4}), score {5}, best {6}, stars {7}, coins {8}",
			saved.time, saved.countOfDeath, saved.countOfCatchedLights, saved.totalCountOfLights, saved.totalCountOfCachedLights, saved.score, saved.bestScore, saved.CountOfStars (), saved.CalculateCoins ()));
		Step ("Wallet: " + TextUtils.Coins (Wallet.Coins) + " coins");
	}

	static void Step (string text)
	{
		Console.WriteLine ("== " + text);
	}

	static void Play (float seconds, string text)
	{
		Step (text);
		// The 0.001 margin keeps float drift from adding a frame: 1.5 s gives t = 0, 0.05, ...,
		// 1.45, so 30 frames.
		for (float t = 0; t < seconds - 0.001f; t += FRAME) {
			Engine.Frame (FRAME);
		}
	}

	/// <summary>
	/// A trigger contact, sent to both objects as the physics would.
	/// </summary>
	static void Touch (GameObject a, GameObject b)
	{
		// DontRequireReceiver skips an object with no OnTriggerEnter2D handler instead of logging
		// an error. Each side gets the other's Collider2D, which is null for objects made with
		// trigger false.
		a.SendMessage ("OnTriggerEnter2D", b.GetComponent<Collider2D> (), SendMessageOptions.DontRequireReceiver);
		b.SendMessage ("OnTriggerEnter2D", a.GetComponent<Collider2D> (), SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// Made inactive so its components wake only when the scene activates it.
	/// </summary>
	static GameObject Make (string name, string tag, float x, float y, bool trigger = true)
	{
		var gameObject = new GameObject (name);
		gameObject.SetActive (false);
		gameObject.tag = tag;
		gameObject.transform.position = new Vector3 (x, y, 0);
		if (trigger) {
			gameObject.AddComponent<Collider2D> ().isTrigger = true;
		}
		return gameObject;
	}

	static void BuildBorn ()
	{
		// Activated first so GoogleAnalyticsV3.instance is already set when later objects wake and
		// report.
		var analytics = Make ("GAv3", "Untagged", 0, 0, false);
		analytics.AddComponent<GoogleAnalyticsV3> ();
		analytics.SetActive (true);

		var camera = Make ("Main Camera", "MainCamera", 0, 0, false);
		camera.transform.position = new Vector3 (0, 0, -10);
		camera.AddComponent<Camera> ();
		var hider = Make ("Hider", "Untagged", 0, 0, false);
		hider.transform.parent = camera.transform;
		var postLoading = camera.AddComponent<PostLoading> ();
		postLoading.hider = hider.AddComponent<SpriteRenderer> ();
		hider.SetActive (true);
		camera.SetActive (true);

		var time = Make ("TimeUtils", "Untagged", 0, 0, false);
		time.AddComponent<TimeUtils> ();
		time.SetActive (true);

		player = Make ("Player", "Player", 0, 0);
		player.AddComponent<Rigidbody2D> ();
		var input = player.AddComponent<CustomInput> ();
		input.maxSpeed = 10;
		player.AddComponent<PlayerEngine> ().direction = input;
		var diedEvent = player.AddComponent<DiedEvent> ();
		// DiedEvent starts disabled; the Killed step prints whether it was turned on.
		diedEvent.enabled = false;
		var life = player.AddComponent<Life> ();
		life.diedEvent = diedEvent;
		life.removebleColliders = new Collider[0];
		life.boomParts = new ParticleEmitter[0];
		wing = Make ("Wing", "Untagged", 0.5f, 0);
		wing.transform.parent = player.transform;
		// The wing rides kinematic on the player; Main reports it detached once isKinematic turns
		// false.
		wing.AddComponent<Rigidbody2D> ().isKinematic = true;
		life.removebleColliders2D = new Collider2D[] { wing.GetComponent<Collider2D> () };
		wing.SetActive (true);
		player.AddComponent<SoulCatcher> ();
		player.AddComponent<CollisionDetector> ();
		player.AddComponent<DynamicObject> ().spriteRenderer = player.AddComponent<SpriteRenderer> ();
		player.SetActive (true);

		// The fly button: the key raises the button's down and up, which set the player's input.
		var flyButton = Make ("FlyButton", "Untagged", 0, 0, false);
		var button = flyButton.AddComponent<AdvancedButton> ();
		button.onDown = new Button.ButtonClickedEvent ();
		button.onUp = new Button.ButtonClickedEvent ();
		// Down means fly right and up; up means keep going right and fall.
		button.onDown.AddListener (() => input.input = new Vector2 (1, 1));
		button.onUp.AddListener (() => input.input = new Vector2 (1, 0));
		flyButton.AddComponent<OnKeyDown> ().key = KeyCode.Space;
		flyButton.AddComponent<OnKeyUp> ().key = KeyCode.Space;
		flyButton.SetActive (true);

		soul = Make ("Soul", "Soul", 4, 2);
		var soulActor = soul.AddComponent<SoulActor> ();
		soul.SetActive (true);

		checkPoint = Make ("CheckPoint1", "Untagged", 8, 1);
		var respawn = checkPoint.AddComponent<CheckPointRespawn> ();
		checkPoint.AddComponent<CheckPointTrigger> ().checkPointRespawn = respawn;
		var crate = Make ("Crate", "Untagged", 10, 0, false);
		box = Make ("Box", "Untagged", 10, 0);
		box.transform.parent = crate.transform;
		// The crate's RevertableTransform is the checkpoint's only revertable; its child box is
		// what Main prints after the respawn.
		respawn.revertables = new List<Revertable> { crate.AddComponent<RevertableTransform> () };
		// Children are activated while their parent is still inactive, so activating the crate
		// wakes both together.
		box.SetActive (true);
		crate.SetActive (true);
		checkPoint.SetActive (true);

		killer = Make ("Spikes", "Untagged", 12, 3);
		killer.AddComponent<SuperKiller> ();
		killer.SetActive (true);

		var level = Make ("Level", "Untagged", 0, 0, false);
		var saver = level.AddComponent<ProgressSaver> ();
		saver.characters = new GameObject[] { player };
		saver.souls = new List<SoulActor> { soulActor };
		var coins = level.AddComponent<LevelCoins> ();
		level.SetActive (true);

		exit = Make ("Exit", "Untagged", 30, 0);
		var sceneChange = exit.AddComponent<SceneChangeTrigger> ();
		sceneChange.sceneName = "Begin";
		sceneChange.onTrigger += saver.CompleteTracking;
		sceneChange.onTrigger += coins.Increase;
		exit.SetActive (true);
	}
}
