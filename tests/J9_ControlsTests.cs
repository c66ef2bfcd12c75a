/*
 * Checks the input components: keys that raise button events, AdvancedButton and AnalyticsButton
 * pointer calls, the two fullscreen halves and TouchKitMover panning. Finger builds a single touch
 * at height 300, and Touch feeds a sequence of touches one frame each. Each test logs event
 * letters into a string and compares the order.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class J9_ControlsTests : EngineTest
{
	static Touch Finger (float x, TouchPhase phase)
	{
		// Each touch uses the same finger id, so a sequence reads as one continuous gesture.
		return new Touch { fingerId = 1, position = new Vector2 (x, 300), phase = phase };
	}

	static void Touch (params Touch[] steps)
	{
		foreach (var step in steps) {
			Engine.SetTouches (step);
			Engine.Frame (0.02f);
		}
	}

	[Fact]
	public void J9_A_held_key_raises_the_button_events ()
	{
		string log = "";
		Make ("Fly", g => {
			Add<OnKey> (g, k => { k.key = KeyCode.Space; k.onClick.AddListener (() => log += "c"); });
			Add<AdvancedButton> (g, b => { b.onDown.AddListener (() => log += "d"); b.onUp.AddListener (() => log += "u"); });
			Add<OnKeyDown> (g, k => k.key = KeyCode.Space);
			Add<OnKeyUp> (g, k => k.key = KeyCode.Space);
		});
		Engine.PressKey (KeyCode.Space);
		// Holding the key across several frames still logs each event once: click, then down, then
		// up on release.
		Run (0.1f);
		Engine.ReleaseKey (KeyCode.Space);
		Run (0.1f);
		Assert.Equal ("cdu", log);
	}

	[Fact]
	public void Key_events_reach_a_TouchKitButton_and_button_clicks ()
	{
		string log = "";
		var go = Make ("Touch", g => {
			Add<TouchKitButton> (g, b => { b.onDown.AddListener (() => log += "d"); b.onUp.AddListener (() => log += "u"); });
			Add<OnKeyDown> (g, k => k.key = KeyCode.X);
			Add<OnKeyUp> (g, k => k.key = KeyCode.X);
		});
		Engine.PressKey (KeyCode.X);
		Engine.Frame (0.02f);
		Engine.ReleaseKey (KeyCode.X);
		Engine.Frame (0.02f);
		Assert.Equal ("du", log);

		var button = Make ("Button", g => Add<AdvancedButton> (g, b => {
			b.onClick.AddListener (() => log += "C");
			b.onDown.AddListener (() => log += "D");
			b.onUp.AddListener (() => log += "U");
		})).GetComponent<AdvancedButton> ();
		var data = new PointerEventData ();
		button.OnPointerDown (data);
		button.OnPointerUp (data);
		button.OnPointerClick (data);
		// The pointer calls log down, up and click in order. Once the button is not interactable,
		// a click adds nothing.
		Assert.Equal ("duDUC", log);
		button.interactable = false;
		button.OnPointerClick (data);
		Assert.Equal ("duDUC", log);
		// No analytics event exists until the AnalyticsButton is clicked, and that event carries
		// the object's name.
		Assert.Null (GameAnalyticsSDK.GameAnalytics.lastEvent);
		var plain = Make ("Plain", g => Add<AnalyticsButton> (g, b => b.onClick.AddListener (() => log += "A"))).GetComponent<AnalyticsButton> ();
		plain.OnPointerClick (data);
		Assert.EndsWith ("A", log);
		Assert.Contains (":OnClick:Plain", GameAnalyticsSDK.GameAnalytics.lastEvent);
	}

	[Fact]
	public void Fullscreen_buttons_cover_each_half_once_sized ()
	{
		string log = "";
		var left = Make ("Left", g => {
			Add<RectTransform> (g);
			Add<LeftFullscreenButton> (g, b => { b.onDown.AddListener (() => log += "L"); b.onUp.AddListener (() => log += "l"); });
		});
		Make ("Right", g => {
			Add<RectTransform> (g, r => r.sizeDelta = Vector2.one);
			Add<RightFullscreenButton> (g, b => { b.onDown.AddListener (() => log += "R"); b.onUp.AddListener (() => log += "r"); });
		});
		Engine.Frame (0.02f);
		Touch (Finger (100, TouchPhase.Began), Finger (100, TouchPhase.Ended));
		// While the left button has zero size, a touch at x 100 reaches neither half.
		Assert.Equal ("", log);
		left.GetComponent<RectTransform> ().sizeDelta = Vector2.one;
		Engine.Frame (0.02f);
		Touch (Finger (100, TouchPhase.Began), Finger (100, TouchPhase.Ended));
		// Once it has a size, x 100 hits the left half and x 1000 the right.
		Assert.Equal ("Ll", log);
		Touch (Finger (1000, TouchPhase.Began), Finger (1000, TouchPhase.Ended));
		Assert.Equal ("LlRr", log);
	}

	[Fact]
	public void TouchKitMover_pans_to_its_border_unless_paused_and_goes_back ()
	{
		Make ("Main Camera", g => { g.tag = "MainCamera"; Add<Camera> (g); });
		var border = Make ("Border", g => g.transform.position = new Vector3 (3, 0, 0));
		var map = Make ("Map", g => Add<TouchKitMover> (g, m => { m.rightBorder = border.transform; m.AdditionalOffset = new Vector3 (1, 0, 0); }));
		var mover = map.GetComponent<TouchKitMover> ();
		// The map starts at its AdditionalOffset x of 1.
		Assert.Equal (1, map.transform.position.x);
		Touch (Finger (600, TouchPhase.Began), Finger (728, TouchPhase.Moved));
		// A 128-pixel drag to the right moves the map 1.7778 units left.
		Assert.Equal (1 - 17.7778f / 10, map.transform.position.x, 3);
		Touch (Finger (128, TouchPhase.Moved));
		// A 600-pixel drag back stops at the border's x of 3.
		Assert.Equal (3, map.transform.position.x, 3);
		mover.SetPause (true);
		Touch (Finger (728, TouchPhase.Moved));
		Assert.Equal (3, map.transform.position.x, 3);
		map.SetActive (false);
		// Deactivating the map puts it back at the origin.
		Assert.Equal (Vector3.zero, map.transform.position);
	}
}
