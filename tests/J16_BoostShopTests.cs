/*
 * Tests the boost shop: boost items whose count sets a doubling price, paid from the wallet either
 * directly or through a confirm button. A data transfer object carries the bought counts from the
 * menu scene into the level's skills. Each item is built on its own object, with texts that show
 * its count and price.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class J16_BoostShopTests : EngineTest
{
	/// <summary>
	/// Builds one boost item of type T, with its count and price texts and the given transfer.
	/// </summary>
	static T Boost<T> (MenuDataTransfer transfer) where T : BoostStoreItem
	{
		return Make (typeof (T).Name, g => Add<T> (g, b => {
			b.count = Add<Text> (Make ("Count"));
			b.price = Add<Text> (Make ("Price"));
			b.dataTransfer = transfer;
		})).GetComponent<T> ();
	}

	[Fact]
	public void J16_BoostsBoughtInTheMenuReachTheLevelSkills ()
	{
		MenuDataTransfer transfer = null;
		SlowmotionBoost slowBoost = null;
		SpeedUpBoost speedBoost = null;
		SkillSlowmotion slow = null;
		SkillSpeedUp speedUp = null;
		Engine.AddScene ("Menu", () => {
			transfer = Add<MenuDataTransfer> (Make ("Transfer"));
			slowBoost = Boost<SlowmotionBoost> (transfer);
			speedBoost = Boost<SpeedUpBoost> (transfer);
		});
		Engine.AddScene ("Level", () => {
			Add<TimeUtils> (Make ("TimeUtils"));
			slow = Add<SkillSlowmotion> (Make ("Slow"));
			speedUp = Add<SkillSpeedUp> (Make ("SpeedUp"));
			Make ("Receiver", g => Add<MenuDataReceiver> (g, r => r.onDateReceived.AddListener (() => {
				slow.ReceiveMenuData (r);
				speedUp.ReceiveMenuData (r);
			})));
		});
		SkillSlowmotion.SetAvailable (true);
		SkillSpeedUp.SetAvailable (true);
		// Moves the wallet to exactly 1000, whatever total earlier tests left.
		Wallet.AddCoins (1000 - Wallet.Coins);
		Application.LoadLevel ("Menu");
		Engine.Frame (0.02f);
		var yes = Add<AnalyticsButton> (Make ("Yes"));
		slowBoost.onBuyRequest.AddListener (() => slowBoost.SetBuyRequestPositiveButtonAction (yes));
		// At count 2 the slow-motion boost costs 400. With the speed boost at count 1 for 200, the
		// two buys leave 1000 - 400 - 200 = 400.
		slowBoost.Increase ();
		slowBoost.BuyRequest ();
		// The click pays only because the onBuyRequest listener set this button's action to this
		// boost's buy.
		yes.OnPointerClick (null);
		speedBoost.Buy ();
		Assert.Equal (400, Wallet.Coins);
		// Keeps the transfer through the next scene load, so the level's receiver can read it.
		transfer.DontDestroyOnLoad ();
		Application.LoadLevel ("Level");
		Engine.Frame (0.02f);
		Assert.Equal ((3, 2), (slow.Count, speedUp.Count));
		Assert.True (slow.gameObject.activeSelf && speedUp.gameObject.activeSelf);
		Application.LoadLevel ("Menu");
		Engine.Frame (0.02f);
		// Back in the menu, only one transfer exists, and it is the one kept from before.
		Assert.Equal (transfer, Assert.Single (Object.FindObjectsOfType<MenuDataTransfer> ()));
	}

	[Fact]
	public void PriceDoublesCountStaysInBoundsAndCoinsMustSuffice ()
	{
		Wallet.AddCoins (300 - Wallet.Coins);
		var boost = Boost<SpeedUpBoost> (Add<MenuDataTransfer> (Make ("Transfer")));
		bool enough = true;
		int requests = 0, buys = 0;
		boost.onEnoughMoney.AddListener (() => enough = true);
		boost.onNotEnoughMoney.AddListener (() => enough = false);
		boost.onBuyRequest.AddListener (() => requests++);
		boost.onBuy.AddListener (() => buys++);
		// Count does not go below 1, and at count 1 the price is 200.
		boost.Decrease ();
		Assert.Equal (("1", "200", true), (boost.count.text, boost.price.text, enough));
		for (int i = 0; i < 12; i++) boost.Increase ();
		// Twelve increases stop at count 10. The price there is 200 × 2^9 = 102 400, more than the
		// 300 coins.
		Assert.Equal (("10", "102 400", false), (boost.count.text, boost.price.text, enough));
		boost.BuyRequest ();
		// With too few coins, neither call fires its event or takes coins.
		boost.Buy ();
		Assert.Equal ((300, 0, 0), (Wallet.Coins, requests, buys));
		for (int i = 0; i < 9; i++) boost.Decrease ();
		boost.BuyRequest ();
		boost.Buy ();
		// Back at count 1, the buy costs 200 and leaves 100, which is below the 400 now shown.
		Assert.Equal ((100, 1, 1, "400", false), (Wallet.Coins, requests, buys, boost.price.text, enough));
		boost.Buy ();
		// A second Buy with only 100 coins does nothing.
		Assert.Equal ((100, 1), (Wallet.Coins, buys));
	}
}
