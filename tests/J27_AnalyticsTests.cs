/*
 * Tests that analytics events reach four services. Last returns each service's last event in the
 * order Google Analytics, GameAnalytics, Amplitude and Flurry. Scene loads a scene, adds a
 * ProgressSaver for "Cave" so level events are sent, and adds an AnalyticsScene pointing at a
 * tracker prefab. GameAnalytics receives "design" or "progression" variants of the same names.
 */
using UnityEngine;
using Xunit;
using GA = GameAnalyticsSDK.GameAnalytics;

public class J27_AnalyticsTests : EngineTest
{
	static string[] Last ()
	{
		return new[] { GoogleAnalyticsV3.instance.lastEvent, GA.lastEvent, Amplitude.Instance.lastEvent, Analytics.Flurry.Instance.lastEvent };
	}

	// A scene with its AnalyticsScene; the tracker prefab sits under an inactive holder, as an asset never wakes.
	static void Scene (string name)
	{
		Engine.AddScene (name, () => { });
		Application.LoadLevel (name);
		if (name == "Cave") {
			Add<ProgressSaver> (Make ("Saver"));
		}
		var assets = new GameObject ("Assets");
		assets.SetActive (false);
		// The inactive parent keeps the prefab asleep; the live tracker found through
		// GoogleAnalyticsV3.instance is what AnalyticsScene provides.
		var prefab = Add<GoogleAnalyticsV3> (Make ("GA", null, assets.transform));
		Make ("Analytics", g => Add<AnalyticsScene> (g, a => a.googleAnalytcs = prefab));
	}

	[Fact]
	public void J27_SceneAndObjectEventsReachAllFourServices ()
	{
		Scene ("Menu");
		var tracker = GoogleAnalyticsV3.instance;
		Assert.Equal ("MelveNia", tracker.productName);
		Assert.Equal (new[] { "scene:Menu:Start", "design scene:Menu:Start", "scene:Menu:Start", "scene:Menu:Start" }, Last ());
		Add<AnalyticsActivateObject> (Make ("Dialog"));
		// Google Analytics and GameAnalytics get a value of 0 with the show event; the other two
		// get the bare name.
		Assert.Equal (new[] { "Menu:OnShow:Dialog:0", "design Menu:OnShow:Dialog = 0", "Menu:OnShow:Dialog", "Menu:OnShow:Dialog" }, Last ());
		Make ("Analytics", g => Add<AnalyticsScene> (g));
		// A second AnalyticsScene keeps the existing tracker instance.
		Assert.Same (tracker, GoogleAnalyticsV3.instance);
		Engine.AddScene ("Map", () => { });
		Application.LoadLevel ("Map");
		// Leaving a scene sends Exit for the scene left.
		Assert.Equal ("scene:Menu:Exit", Amplitude.Instance.lastEvent);
	}

	[Fact]
	public void LevelStartAndCompletionComeFromTheProgressSaver ()
	{
		Scene ("Cave");
		Assert.Equal (new[] { "level:Cave:Start", "progression Start level:Cave", "level:Cave:Start", "level:Cave:Start" }, Last ());
		// Completion is sent when the ProgressSaver completes tracking.
		ProgressSaver.current.CompleteTracking ();
		Assert.Equal (new[] { "level:Cave:Complete", "progression Complete level:Cave", "level:Cave:Complete", "level:Cave:Complete" }, Last ());
	}

	[Fact]
	public void KeysAndPlayerOnlyTriggersAreSentOnce ()
	{
		Scene ("Menu");
		Add<AnalyticsKeyboard> (Make ("Keys"));
		Engine.PressKey (KeyCode.A);
		Engine.SetInputString ("a");
		Engine.Frame (0.02f);
		// The key event carries the typed input string.
		Assert.Equal ("Menu:OnKey:Keys:a", Amplitude.Instance.lastEvent);
		var gate = Make ("Gate", g => Add<AnalyticsTrigger> (g, t => { t.once = true; t.action = "pass"; }));
		gate.SendMessage ("OnTriggerEnter2D", Add<Collider2D> (Make ("Rock")));
		// A collider not tagged Player is ignored.
		Assert.Equal ("Menu:OnKey:Keys:a", Amplitude.Instance.lastEvent);
		var player = Add<Collider2D> (Make ("Player", g => g.tag = "Player"));
		gate.SendMessage ("OnTriggerEnter2D", player);
		// GameAnalytics records the player's pass as a progression completion under the scene and
		// trigger name.
		Assert.Equal (new[] { "Menu:OnTrigger:Gate:pass:0", "progression Complete level:Menu:Gate", "Menu:OnTrigger:Gate:pass", "Menu:OnTrigger:Gate:pass" }, Last ());
		Amplitude.Instance.lastEvent = null;
		gate.SendMessage ("OnTriggerEnter2D", player);
		// The event is cleared first, so null proves that once blocks a second send.
		Assert.Null (Amplitude.Instance.lastEvent);
	}
}
