/*
 * Exercises the skills: slow motion, shield and speed-up run out after the duration of their
 * level, buying a level takes coins, and tutorial activators hand out charges. Skill builds a
 * small scene with TimeUtils, a player made of PlayerEngine, CustomInput and Animator, and the
 * skill under test. Each test then activates the skill and steps time, and checks the time scale,
 * charges, events, engine values or shop text against the seconds that have passed.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class J6_SkillsTests : EngineTest
{
	TimeUtils time;
	PlayerEngine engine;

	/// <summary>
	/// Sets forceActive and the charge count, links the player's animator, and runs one frame
	/// before returning the skill, so each test starts after the scene's first update.
	/// </summary>
	T Skill<T> (int count, Action<T> set = null) where T : Skill
	{
		time = Add<TimeUtils> (Make ("TimeUtils"));
		var player = Make ("Player", p => { engine = Add<PlayerEngine> (p, e => e.direction = Add<CustomInput> (p)); Add<Animator> (p); });
		T skill = null;
		Make ("Skill", g => skill = Add<T> (g, s => {
			s.Count = count;
			s.forceActive = true;
			s.playerAnimator = player.GetComponent<Animator> ();
			set?.Invoke (s);
		}));
		Engine.Frame (0.02f);
		return skill;
	}

	[Fact]
	public void J6_SlowmotionSlowsTimeForItsLevelDuration ()
	{
		int inDeactivation = 0, deactivate = 0, last = 0;
		var slow = Skill<SkillSlowmotion> (1, s => {
			s.onInDeactivation.AddListener (() => inDeactivation++);
			s.onDeactivate.AddListener (() => deactivate++);
			s.onDeactivateLast.AddListener (() => last++);
		});
		slow.Activate ();
		Run (0.2f);
		// After 0.2 s the ease is halfway from 1 toward 0.5.
		Assert.Equal (0.75f, time.timeScale, 2);
		Run (0.8f);
		Assert.Equal ((0.5f, 0), (Time.timeScale, inDeactivation));
		// The total is 2.06 s, just past the 2 s duration, so deactivation has finished and all
		// three events fired once.
		Run (1.06f); // level 1: durations[0] = 2 s
		Assert.Equal (1f, time.timeScale, 3);
		Assert.Equal ((false, 0, 1, 1, 1), (slow.IsActive, slow.Count, inDeactivation, deactivate, last));
	}

	[Fact]
	public void ShieldChargesDoNotStackAndLevelsSetTheDuration ()
	{
		int last = 0;
		var shield = Skill<SkillShield> (2, s => s.onDeactivateLast.AddListener (() => last++));
		shield.Activate ();
		// A second Activate while the shield is up uses no charge, so Count goes from 2 to 1 and
		// not 0.
		shield.Activate ();
		Run (0.5f);
		Assert.Equal (1, shield.Count);
		Assert.Equal (0.5f, shield.playerAnimator.GetFloat ("BeShieldTime"), 1);
		// The total is 1.04 s, past the 1 s duration of level 1.
		Run (0.54f);
		Assert.False (shield.IsActive); // level 1: 1 s
		// Exactly 1200 coins pays for the two levels from 1 to 3 and leaves 0.
		Wallet.AddCoins (1200 - Wallet.Coins);
		shield.BuyNextLevel ();
		shield.BuyNextLevel ();
		shield.Activate ();
		Run (2.5f);
		Assert.Equal ((3, 0, true, 0), (shield.Level, Wallet.Coins, shield.IsActive, last)); // level 3: 3 s
		// The total is 3.06 s, past 3 s, so the shield ends and onDeactivateLast fires. The last
		// Activate has no charge left and does nothing.
		Run (0.56f);
		shield.Activate ();
		Assert.Equal ((false, 0, 1), (shield.IsActive, shield.Count, last));
	}

	[Fact]
	public void SpeedUpScalesThePlayerEngineAndPutsItBack ()
	{
		// The stored level 2 gives a 4 s duration.
		PlayerPrefs.SetInt ("SPEEDUP_LEVEL", 2);
		var speedUp = Skill<SkillSpeedUp> (1, s => { s.engine = engine; s.scaleX = 2; s.scaleY = 3; });
		Func<string> values = () => string.Join (" ", engine.power, engine.speed, engine.xSmoothGoing, engine.xSmoothStopping, engine.ySmoothFlying, engine.ySmoothFalling);
		speedUp.Activate ();
		Run (2f);
		// power and the y smoothing values are tripled by scaleY, while speed and the x smoothing
		// values are doubled by scaleX. For example power goes from 10 to 30 and speed from 5 to
		// 10.
		Assert.Equal ("30 10 10 4 15 6", values ());
		Run (2.06f); // level 2: 4 s
		Assert.False (speedUp.IsActive);
		Assert.Equal ("10 5 5 2 5 2", values ());
	}

	[Fact]
	public void BuyNextLevelPaysSavesAndStopsAtTheLastLevel ()
	{
		var slow = Skill<SkillSlowmotion> (0);
		int max = 0;
		slow.onMaxLevel.AddListener (() => max++);
		UM_GameServiceManager.Instance.Connect ();
		Engine.Frame (0.02f);
		var text = Add<Text> (Make ("Text"));
		// Each setter writes into the same Text and its text is read right after, so the three
		// results join as level|next-level info|price.
		Func<string> shop = () => string.Join ("|", new Action<Text>[] { slow.SetLevelText, slow.SetLevelUpInfoText, slow.SetLevelUpPriceText }.Select (f => { f (text); return text.text; }));
		Assert.Equal ("Level 1|Next level: +2 s|300", shop ());
		Wallet.AddCoins (46700 - Wallet.Coins);
		for (int i = 0; i < 5; i++) slow.BuyNextLevel ();
		// Five purchases spend 21800 of the 46700 coins.
		Assert.Equal ((5, 24900, 0), (slow.Level, Wallet.Coins, max));
		Wallet.AddCoins (100);
		// Topping up to 25000 pays for the last level and leaves 0. The extra buy at the top
		// changes nothing, and onMaxLevel fires once.
		slow.BuyNextLevel ();
		slow.BuyNextLevel ();
		Assert.Equal ((6, 0, 1), (slow.Level, Wallet.Coins, max));
		Assert.Equal ("Level 6|Max level|Max level", shop ());
		Assert.Equal (100f, UM_GameServiceManager.Instance.GetAchievementProgress ("MaxSlowmotion"));
		Engine.Reset ();
		// After Engine.Reset the level comes back through the static getter, which shows the
		// purchase was saved.
		Assert.Equal (6, SkillSlowmotion.GetLevel ());
	}

	[Fact]
	public void ActivatorsMakeSkillsAvailableWithTutorialCharges ()
	{
		Add<TimeUtils> (Make ("TimeUtils"));
		var slow = Add<SkillSlowmotion> (Make ("Slow", g => Add<Text> (g)), s => s.counter = s.GetComponent<Text> ());
		var speedUp = Add<SkillSpeedUp> (Make ("SpeedUp"));
		var tutorial = Make ("Tutorial", g => { Add<SlowmotionActivator> (g); Add<SpeedUpActivator> (g); });
		tutorial.GetComponent<SlowmotionActivator> ().Setup ();
		tutorial.GetComponent<SpeedUpActivator> ().Setup ();
		Engine.Frame (0.02f);
		Assert.True (slow.gameObject.activeSelf && speedUp.gameObject.activeSelf);
		// Setup gives each skill three charges, and the counter text shows them.
		Assert.Equal ((3, "3", 3), (slow.Count, slow.counter.text, speedUp.Count));
		slow.Activate ();
		// The tutorial duration is 5 s, so the skill is still up at 4.9 s and gone at 5.02 s.
		Run (4.9f);
		Assert.True (slow.IsActive); // tutorial: 5 s
		Run (0.12f);
		Assert.False (slow.IsActive);
	}
}
