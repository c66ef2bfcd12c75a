/*
 * Tests the game-service layer through UM_GameServiceManager.Instance: leaderboard submission and
 * rank display, the signed-out path, achievement triggers and sign-in buttons. Played finishes a
 * level in "Born" and leaves a SceneDataTransfer holding the chapter-1 leaderboard id, which
 * LeaderboardShower reads. A Connect takes effect only after an engine frame, so tests call
 * Engine.Frame before relying on IsConnected or on scores.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class J25_GameServicesTests : EngineTest
{
	const string Board = "leaderboard_chapter_1";
	static UM_GameServiceManager Service { get { return UM_GameServiceManager.Instance; } }

	static UM_Score Score ()
	{
		// Returns the current player's score on the chapter-1 board; the second test shows it is
		// null while signed out.
		return Service.GetLeaderboard (Board).GetCurrentPlayerScore (0, 0);
	}

	// A finished chapter 1 level, then the trophy scene's data as the level hands it on.
	static void Played (bool connect)
	{
		Engine.AddScene ("Born", () => { });
		Application.LoadLevel ("Born");
		Add<ProgressSaver> (Make ("Saver"));
		Run (1);
		ProgressSaver.current.CompleteTracking ();
		Add<SceneDataTransfer> (Make ("Data")).data [SceneDataTransfer.LEADERBOARD_ID] = Board;
		if (connect) {
			Service.Connect ();
			Engine.Frame (0.02f);
		}
	}

	static LeaderboardShower Shower (bool submit = true)
	{
		// With submit on, the shower posts the chapter score when created. rank holds the number
		// text that shows the player's place.
		return Make ("Shower", g => { Add<Animator> (g); Add<LeaderboardShower> (g, s => { s.submit = submit; s.rank = new[] { Add<TextNumberAnimator> (Make ("Rank")) }; }); }).GetComponent<LeaderboardShower> ();
	}

	[Fact]
	public void J25_LeaderboardShowerSubmitsChapterScoreAndShowsRank ()
	{
		Played (true);
		var shower = Shower ();
		long chapter = (long)ChapterUtils.LoadChapterScore (shower.gameObject, Board);
		Assert.True (chapter > 0);
		// The submitted score is the chapter score times 100.
		Assert.Equal (chapter * 100, Score ().LongScore);
		Run (1.1f);
		// After 1.1 s the rank text shows 1, and the Animator received "achieved".
		Assert.Equal ("1", shower.rank [0].GetComponent<Text> ().text);
		Assert.Contains ("achieved", shower.GetComponent<Animator> ().triggers);
	}

	[Fact]
	public void LeaderboardShowerHidesWhenSignedOutAndShowUIConnectsFirst ()
	{
		Played (false);
		var shower = Shower ();
		// With no player signed in, the shower hides itself.
		Assert.False (shower.gameObject.activeSelf);
		// ShowUI starts connecting, but the score appears only after the next frame.
		shower.ShowUI ();
		Assert.Null (Score ());
		Engine.Frame (0.02f);
		Assert.True (Service.IsConnected);
		Assert.NotNull (Score ());
	}

	[Fact]
	public void FailedSubmitShowsTheLoadedRankElseFail ()
	{
		Played (true);
		// With submit off, the shower only reacts to the SubmitScore calls made below.
		var shower = Shower (false);
		var triggers = shower.GetComponent<Animator> ().triggers;
		Service.Disconnect ();
		// A failed submit with no rank loaded yet gives "fail".
		Service.SubmitScore (Board, 5);
		Assert.Equal (new[] { "fail" }, triggers);
		Service.Connect ();
		Engine.Frame (0.02f);
		// After one successful submit, a later failed one shows "achieved" from the rank already
		// loaded.
		Service.SubmitScore (Board, 5);
		triggers.Clear ();
		Service.Disconnect ();
		Service.SubmitScore (Board, 5);
		Assert.Equal (new[] { "achieved" }, triggers);
	}

	[Fact]
	public void AchieveTriggerUnlocksIncrementsOrSetsOnceWhenSignedIn ()
	{
		var player = Add<Collider2D> (Make ("Player"));
		AchieveTrigger Trigger (string key, AchieveTrigger.AchieveType type, bool once = true)
		{
			// Only "b" has login set, so that trigger signs the player in itself, which the frame
			// after creating it completes.
			return Make (key, g => Add<AchieveTrigger> (g, t => { t.achieveKey = key; t.achieveType = type; t.progress = 60; t.achieveOnce = once; t.login = key == "b"; })).GetComponent<AchieveTrigger> ();
		}
		var unlock = Trigger ("a", AchieveTrigger.AchieveType.Unlock);
		unlock.SendMessage ("OnTriggerEnter2D", player);
		// While signed out, the unlock trigger records nothing.
		Assert.Equal (0f, Service.GetAchievementProgress ("a"));
		var add = Trigger ("b", AchieveTrigger.AchieveType.IncrementProgress);
		var set = Trigger ("c", AchieveTrigger.AchieveType.SetProgress, false);
		Engine.Frame (0.02f);
		foreach (var t in new[] { unlock, add, add, set, set }) t.SendMessage ("OnTriggerEnter2D", player);
		// Unlock gives 100. The once-only increment adds 60 a single time despite two hits, and a
		// repeated set of 60 stays 60.
		Assert.Equal (new[] { 100f, 60f, 60f }, System.Array.ConvertAll (new[] { "a", "b", "c" }, Service.GetAchievementProgress));
	}

	[Fact]
	public void GooglePlayButtonsConnectWhenDueAndShowTheSignedInParts ()
	{
		GooglePlayButtons Buttons ()
		{
			return Make ("Buttons", g => Add<GooglePlayButtons> (g, b => { b.key = "gp"; b.activeWhenAuthorized = new[] { Make ("Signed in") }; })).GetComponent<GooglePlayButtons> ();
		}
		var buttons = Buttons ();
		var name = Add<TextPlayerNameShower> (Make ("Name")).GetComponent<Text> ();
		Engine.Frame (0.02f);
		Assert.Equal ("Player", name.text);
		// When signed in, the name shower shows the player name, the signed-in parts are active
		// and the buttons object hides itself.
		Assert.Equal (new[] { true, false }, new[] { buttons.activeWhenAuthorized [0].activeSelf, buttons.gameObject.activeSelf });
		int shown = 0;
		// Counts log lines ending in "UI shown", one per show call below.
		Application.LogCallback log = (text, stack, type) => shown += text.EndsWith ("UI shown") ? 1 : 0;
		Application.logMessageReceived += log;
		var show = Add<GooglePlayShowUtils> (buttons.activeWhenAuthorized [0]);
		show.ShowAchievements ();
		show.ShowLeaderboards ();
		Application.logMessageReceived -= log;
		Assert.Equal (2, shown);
		Engine.Reset ();
		buttons = Buttons ();
		Engine.Frame (0.02f);
		// After Reset, with the flag unset, nothing connects, so the signed-in parts hide and the
		// buttons stay.
		Assert.Equal (new[] { false, true }, new[] { buttons.activeWhenAuthorized [0].activeSelf, buttons.gameObject.activeSelf });
		PlayerPrefs.SetInt ("gp", 1);
		Engine.Reset ();
		Buttons ();
		Engine.Frame (0.02f);
		Assert.True (Service.IsConnected);
	}
}
