/*
 * Tests for the trigger components: each test builds objects with Make, stands in for physics
 * contacts by sending the contact messages directly, steps time with Engine.Frame or Run, and then
 * checks active flags, animator triggers and a shared log. Player gives a fresh collider for each
 * contact. Logging wraps a list append in a click event, so the order in which events fired can be
 * compared as a list of strings. Two tests call Engine.Reset between phases to act as a restart
 * and expect values saved before it to still be there afterwards.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class J10_TriggersTests : EngineTest
{
	/// <summary>
	/// Created directly rather than through Make, because it only serves as the collider argument
	/// of the contact messages.
	/// </summary>
	static Collider2D Player ()
	{
		return new GameObject ("Player").AddComponent<Collider2D> ();
	}

	/// <summary>
	/// Each invoke of the returned event appends name to log, so the log records which events fired
	/// and in what order.
	/// </summary>
	static Button.ButtonClickedEvent Logging (List<string> log, string name)
	{
		var e = new Button.ButtonClickedEvent ();
		e.AddListener (() => log.Add (name));
		return e;
	}

	[Fact]
	public void J10_TriggersTurnObjectsOnAndOffAndRaiseTheirEvents ()
	{
		var log = new List<string> ();
		var door = Make ("Door");
		// deactivateChildren is set so that the test can check that the child made under the
		// trigger follows the door.
		var trigger = Make ("Trigger", g => Add<ActiveTrigger> (g, t => {
			t.activationObjects = new[] { door };
			t.deactivateChildren = true;
			t.enter = Logging (log, "enter");
			t.exit = Logging (log, "exit");
			t.always = Logging (log, "always");
		}));
		var child = Make ("Child", null, trigger.transform);
		var advanced = Make ("Advanced", g => Add<AdvancedTrigger> (g, t => {
			t.onEnter = Logging (log, "onEnter");
			t.onExit = Logging (log, "onExit");
		}));
		var lamp = Make ("Lamp");
		var onEnable = Make ("OnEnable", g => Add<OnEnableTrigger> (g, t => t.activateObjects = new[] { lamp }));
		// Deactivated before the first frame, so that the later SetActive(true) is what enables
		// the OnEnable trigger.
		onEnable.SetActive (false);
		// After one frame, and before any contact, both the door and the trigger's child are
		// expected to be off.
		Engine.Frame (0.02f);
		Assert.False (door.activeSelf || child.activeSelf);

		// Enter is expected to turn on both the listed object and the child, and exit to turn both
		// off again.
		trigger.SendMessage ("OnTriggerEnter2D", Player ());
		Assert.True (door.activeSelf && child.activeSelf);
		trigger.SendMessage ("OnTriggerExit2D", Player ());
		Assert.False (door.activeSelf || child.activeSelf);
		// The expected log has always firing after both enter and exit, and AdvancedTrigger
		// reacting to a collision enter as well as to a trigger exit.
		advanced.SendMessage ("OnCollisionEnter2D", new Collision2D (Player ()));
		advanced.SendMessage ("OnTriggerExit2D", Player ());
		Assert.Equal (new[] { "enter", "always", "exit", "always", "onEnter", "onExit" }, log);

		// Enabling the OnEnable trigger is expected to switch the lamp on, and disabling it to
		// switch the lamp back off.
		onEnable.SetActive (true);
		Assert.True (lamp.activeSelf);
		onEnable.SetActive (false);
		Assert.False (lamp.activeSelf);
	}

	[Fact]
	public void AnimationAndiTweenTriggersRunOnContact ()
	{
		var animated = Make ("Animated", g => Add<Animator> (g));
		var hidden = Make ("Hidden");
		hidden.SetActive (false);
		var trigger = Make ("AnimTrigger", g => Add<AnimationTrigger> (g, t => {
			t.objects = new[] { animated, hidden };
			// With a delay of 1 and frames of 0.5 s, nothing is expected after 0.5 s, and after
			// 1.5 s the show trigger is set and the hidden object is on.
			t.delay = 1;
		}));
		var mover = Make ("Mover");
		var tween = Make ("TweenTrigger", g => Add<iTweenTrigger> (g, t => {
			t.target = mover;
			t.position = new Vector3 (4, 0, 0);
			t.time = 2;
		}));

		trigger.SendMessage ("OnTriggerEnter2D", Player ());
		tween.SendMessage ("OnTriggerEnter2D", Player ());
		Run (0.5f, 0.5f);
		Assert.Empty (animated.GetComponent<Animator> ().triggers);
		Assert.False (hidden.activeSelf);
		Run (1, 0.5f);
		Assert.Contains ("show", animated.GetComponent<Animator> ().triggers);
		Assert.True (hidden.activeSelf);
		// x = 2 after three 0.5 s frames fits the iTween stub: its first Update only records the
		// start, the next two frames add 1 s of the 2 s time, and halfway from 0 to 4 is 2 under
		// linear easing.
		Assert.Equal (2f, mover.transform.position.x, 3);
		// Two more seconds run past the end of the tween, so the mover rests at x = 4.
		Run (2, 0.5f);
		Assert.Equal (4f, mover.transform.position.x, 3);
	}

	[Fact]
	public void ObjectsAppearingFlipsOneAtATimeAtRandomDelaysInUnscaledTime ()
	{
		var objects = Enumerable.Range (0, 4).Select (i => Make ("O" + i)).ToList ();
		var appearing = Make ("Appearing", g => Add<ObjectsAppearing> (g, a => {
			a.objects = objects;
			a.minDelay = 1;
			a.maxDelay = 2;
			a.nextActivationDelay = 0;
		})).GetComponent<ObjectsAppearing> ();
		// Every object is expected to be off as soon as the component is set up, before any frame.
		Assert.All (objects, o => Assert.False (o.activeSelf));
		// With timeScale at 0 only unscaled time advances, so each activation seen in the loop
		// shows that the delays run in unscaled time.
		Time.timeScale = 0;
		var steps = new List<float> ();
		// Runs 0.1 s frames until 12 s of unscaled time have passed; each frame may add at most
		// one shown object, and the time of each addition is recorded.
		for (int shown = 0; Time.unscaledTime < 12; ) {
			Engine.Frame (0.1f);
			int now = objects.Count (o => o.activeSelf);
			Assert.InRange (now - shown, 0, 1);
			if (now > shown) steps.Add (Time.unscaledTime);
			shown = now;
		}
		Assert.Equal (4, steps.Count);
		// The gaps between activations must lie in the 1 to 2 s delay range, with some slack for
		// the 0.1 s frame steps.
		for (int i = 1; i < 4; i++) Assert.InRange (steps [i] - steps [i - 1], 0.95f, 2.15f);
		// The component is expected to disable itself after it shows the last object.
		Assert.False (appearing.enabled);

		// isShow false hides objects instead of showing them; with a fixed, reversed queue and no
		// delay, one frame is expected to hide only the last object.
		Make ("Queue", g => Add<ObjectsAppearing> (g, a => {
			a.objects = objects;
			a.isShow = false;
			a.randomQueue = false;
			a.revertQueue = true;
			a.nextActivationDelay = 0;
		}));
		Engine.Frame (0.1f);
		Assert.Equal (new[] { true, true, true, false }, objects.Select (o => o.activeSelf));

		// with workJustWithFirstOne, each start shows one banner
		var banners = Enumerable.Range (0, 3).Select (i => Make ("B" + i)).ToList ();
		var first = Make ("First", g => Add<ObjectsAppearing> (g, a => {
			a.objects = banners;
			a.workJustWithFirstOne = true;
			a.nextActivationDelay = 0;
		})).GetComponent<ObjectsAppearing> ();
		// After a second call to StartAppearing and another second of frames, exactly one banner
		// is expected to be on.
		Run (1, 0.1f);
		first.StartAppearing ();
		Run (1, 0.1f);
		Assert.Equal (1, banners.Count (o => o.activeSelf));
	}

	[Fact]
	public void ParamActivatorSavesItsFlagAndTheGetterReadsItAtStart ()
	{
		// Two passes with Engine.Reset between them act as two launches. On the first pass the
		// panel starts off and onActivated does not fire. On the second pass, after Activate(true)
		// has saved the flag, the panel starts on and onActivated fires once.
		for (int run = 0; run < 2; run++) {
			Engine.Reset ();
			var calls = new List<string> ();
			var panel = Make ("Panel", g => Add<ObjectActivatorByParam> (g, a => a.key = "tutorial"));
			Make ("Getter", g => Add<ObjectDeactivatorParamGetter> (g, p => {
				p.deactivator = panel.GetComponent<ObjectActivatorByParam> ();
				p.onActivated = Logging (calls, "activated");
			}));
			Engine.Frame (0.02f);
			Assert.Equal (run == 1, panel.activeSelf);
			Assert.Equal (run, calls.Count);
			panel.GetComponent<ObjectActivatorByParam> ().Activate (true);
			Assert.True (panel.activeSelf);
		}
		// The flag is expected to be stored under the key as the integer 1.
		Assert.Equal (1, PlayerPrefs.GetInt ("tutorial"));
	}

	[Fact]
	public void ObjectTimeDeactivatorDeadlineSurvivesARestart ()
	{
		// Builds the offer the same way on each call, so that the second build stands for the same
		// object after a restart.
		System.Func<GameObject> build = () => Make ("Offer", g => Add<ObjectTimeDeactivator> (g, d => {
			d.deactivateTimeKey = "offer";
			d.timeToLife = 3600;
		}));
		var offer = build ();
		Engine.Frame (0.02f);
		// Before any timer has been started, the offer starts inactive.
		Assert.False (offer.activeSelf);
		offer.GetComponent<ObjectTimeDeactivator> ().StartTimer ();
		// The one-hour deadline set by StartTimer must survive Engine.Reset, so the rebuilt offer
		// comes up active.
		Engine.Reset ();
		offer = build ();
		Engine.Frame (0.02f);
		Assert.True (offer.activeSelf);
		// A negative lifetime is expected to put the deadline in the past, so StartTimer hides the
		// offer at once; a positive lifetime shows it again.
		offer.GetComponent<ObjectTimeDeactivator> ().timeToLife = -100;
		offer.GetComponent<ObjectTimeDeactivator> ().StartTimer ();
		Assert.False (offer.activeSelf);
		offer.GetComponent<ObjectTimeDeactivator> ().timeToLife = 5;
		offer.GetComponent<ObjectTimeDeactivator> ().StartTimer ();
		Assert.True (offer.activeSelf);
	}

	[Fact]
	public void ActivatorSequenceAndDialogFollowTheirCalls ()
	{
		var log = new List<string> ();
		GameObject on = Make ("On"), off = Make ("Off");
		var activator = Add<GameObjectActivator> (Make ("Activator"), a => {
			// The null entry checks that an empty slot in the list is passed over without error.
			a.activateInPauseObjects = new[] { on, null };
			a.deactivateInPauseObjects = new[] { off };
		});
		// OnStateChanged(false) is expected to turn the activate list off; true turns it on and
		// turns the deactivate list off.
		activator.OnStateChanged (false);
		Assert.False (on.activeSelf);
		activator.OnStateChanged (true);
		Assert.True (on.activeSelf && !off.activeSelf);

		Make ("Sequence", g => Add<AnimationSequence> (g, s => {
			s.sequence = new[] { Logging (log, "a"), Logging (log, "b") };
			s.Duration = new List<float> { 0.5f, 0 };
		}));
		// The log is expected to be empty after 0.9 s, to hold a after 1.1 s, and to hold b after
		// a further 0.5 s.
		Run (0.9f, 0.1f);
		Assert.Empty (log);
		Run (0.2f, 0.1f);
		Assert.Equal (new[] { "a" }, log);
		Run (0.5f, 0.1f);
		Assert.Equal (new[] { "a", "b" }, log);

		log.Clear ();
		var dialog = Make ("Dialog", g => Add<Dialog> (g, d => {
			d.onOpen = Logging (log, "open");
			d.onClose = Logging (log, "close");
		})).GetComponent<Dialog> ();
		// The dialog starts inactive. The first Close is expected to do nothing, and Open on the
		// inactive dialog only activates it, without setting an animator trigger.
		dialog.gameObject.SetActive (false);
		var animator = dialog.GetComponent<Animator> ();
		dialog.Close ();
		dialog.Open ();
		Assert.True (dialog.gameObject.activeSelf);
		Assert.Empty (animator.triggers);
		// Only an Open on an already active dialog sets the open trigger, and a second Close adds
		// no second close trigger; onOpen fires for both Opens and onClose fires once.
		dialog.Open ();
		Assert.Equal (new[] { "open" }, animator.triggers);
		dialog.Close ();
		dialog.Close ();
		Assert.Equal (new[] { "close" }, animator.triggers);
		Assert.Equal (new[] { "open", "open", "close" }, log);
	}
}
