/*
 * Tests the coin wallet: a total kept in a static cache and in saved prefs, an onChanged event,
 * and text components that show the total. Each test starts from a reset engine, with the cached
 * total emptied and onChanged cleared.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class J15_WalletTests : EngineTest
{
	public J15_WalletTests ()
	{
		Restart ();
		// onChanged is static, so handlers added by an earlier test would otherwise still run
		// here.
		Wallet.onChanged = null;
	}

	// A new start of the game: saved prefs read again, the wallet's cache empty.
	static void Restart ()
	{
		Engine.Reset ();
		// The field is private, so it is set through reflection; after this, the next read of
		// Wallet.Coins has to come from the saved prefs.
		typeof (Wallet).GetField ("coins", BindingFlags.NonPublic | BindingFlags.Static).SetValue (null, -1);
	}

	[Fact]
	public void J15_CoinsAreSavedAndShown ()
	{
		var changes = new List<int> ();
		Wallet.onChanged += changes.Add;
		var text = Make ("Coins", g => Add<TextCoinsShower> (g)).GetComponent<Text> ();
		Engine.Frame (0.02f);
		Assert.Equal ("0", text.text);
		Wallet.AddCoins (1500);
		Wallet.AddCoins (0);
		// Adding 0 raises no onChanged, so only one change is counted. The shown text groups
		// thousands with a space.
		Assert.Equal (("1 500", 1), (text.text, changes.Count));
		Restart ();
		Assert.Equal (1500, Wallet.Coins);
	}

	[Fact]
	public void LevelCoinsAndRewardsPayOnceAndAnimatedTextFollows ()
	{
		var text = Make ("Coins", g => { Add<TextCoinsShower> (g); Add<TextNumberAnimator> (g); }).GetComponent<Text> ();
		var player = Make ("Player", p => { Add<CollisionDetector> (p); Add<DiedEvent> (p, d => d.enabled = false); Add<SoulCatcher> (p); });
		var soul = Make ("Soul", s => { s.tag = "Soul"; Add<SoulActor> (s); Add<Collider2D> (s); });
		ProgressSaver saver = null;
		var level = Make ("Level", g => {
			saver = Add<ProgressSaver> (g, s => { s.characters = new[] { player }; s.souls = new List<SoulActor> { soul.GetComponent<SoulActor> () }; });
			Add<LevelCoins> (g);
			Add<IncreaseMoney> (g, m => m.coins = 50);
		});
		player.SendMessage ("OnTriggerEnter2D", soul.GetComponent<Collider2D> ());
		Run (1f);
		saver.CompleteTracking ();
		level.GetComponent<LevelCoins> ().Increase ();
		Assert.Equal (165, Wallet.Coins);
		level.GetComponent<IncreaseMoney> ().NOW = true;
		// Over 1.1 seconds of frames, IncreaseMoney pays its 50 only once for this NOW (165 + 50 =
		// 215). The same time lets the animated text reach the final number.
		Run (1.1f);
		Assert.Equal ((215, "215"), (Wallet.Coins, text.text));
		level.GetComponent<IncreaseMoney> ().NOW = true;
		// Setting NOW again pays again: 215 + 50 = 265.
		Engine.Frame (0.02f);
		Assert.Equal (265, Wallet.Coins);
	}
}
