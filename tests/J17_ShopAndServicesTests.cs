/*
 * Tests the shop and services: chapter unlocks paid in coins after a confirm, in-app coin packs
 * paid through a store client that the test tells when to succeed, rewarded ads with a fallback
 * network, and a daily bonus dialog with its notification. Each helper builds one component on a
 * new object and wires a counter to each of its events. It returns the counts array, which those
 * events fill in later. SetCoins moves the wallet to an exact total through AddCoins.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class J17_ShopAndServicesTests : EngineTest
{
	static int[] Count (params UnityEvent[] events)
	{
		var n = new int[events.Length];
		for (int i = 0; i < n.Length; i++) {
			// Copies the index because the for loop's i is one variable shared by all the lambdas.
			// Without the copy, every listener would increment n[n.Length] once the loop ended.
			int j = i;
			events [i].AddListener (() => n [j]++);
		}
		return n;
	}

	static void SetCoins (int coins)
	{
		Wallet.AddCoins (coins - Wallet.Coins);
	}

	static Text NewText ()
	{
		return Add<Text> (Make ("text"));
	}

	// counts: enough, not enough, request, unlock, load unlocked
	static ChapterUnlocker Chapter (string key, int price, out int[] n)
	{
		ChapterUnlocker u = null;
		int[] c = null;
		Make (key, g => u = Add<ChapterUnlocker> (g, x => {
			x.KEY = key;
			x.price = price;
			c = Count (x.onEnoughCoins, x.onNotEnoughCoins, x.onUnlockRequest, x.onUnlock, x.onLoadUnlocked);
		}));
		// One frame runs the new unlocker, so events it raises when it begins, such as
		// onLoadUnlocked, are counted before the helper returns.
		Engine.Frame (0.02f);
		n = c;
		return u;
	}

	static AnalyticsButton Confirm ()
	{
		return Add<AnalyticsButton> (Make ("yes"));
	}

	[Fact]
	public void J17_EnoughCoinsConfirmUnlocksAndALaterStartLoadsItUnlocked ()
	{
		SetCoins (500);
		var chapter = Chapter ("chapter2", 300, out int[] n);
		var yes = Confirm ();
		chapter.UnlockRequest ();
		chapter.SetBuyRequestPositiveButtonAction (yes);
		yes.OnPointerClick (new PointerEventData ());
		// Since 500 ≥ 300, enough, request and unlock each fire once, and 300 is paid, leaving
		// 200.
		Assert.Equal (new[] { 1, 0, 1, 1, 0 }, n);
		Assert.Equal (200, Wallet.Coins);
		Engine.Reset ();
		// After the reset, a new unlocker with the same key loads as unlocked, which shows the
		// unlock was saved.
		Chapter ("chapter2", 300, out n);
		Assert.Equal (1, n [4]);
	}

	[Fact]
	public void ChaptersStayLockedUntilTheirOwnConfirm ()
	{
		SetCoins (150);
		var dear = Chapter ("chapter3", 300, out int[] d);
		var cheap = Chapter ("chapter4", 100, out int[] c);
		var yes = Confirm ();
		dear.UnlockRequest ();
		dear.SetBuyRequestPositiveButtonAction (yes);
		cheap.UnlockRequest ();
		// Both chapters point the same button at their own buy. With 150 coins only the 100-coin
		// chapter has enough, so the one click unlocks it alone and leaves 50.
		cheap.SetBuyRequestPositiveButtonAction (yes);
		yes.OnPointerClick (new PointerEventData ());
		Assert.Equal (new[] { 0, 1, 1, 0, 0 }, d);
		Assert.Equal (new[] { 1, 0, 1, 1, 0 }, c);
		Assert.Equal (50, Wallet.Coins);
		Engine.Reset ();
		Chapter ("chapter3", 300, out d);
		Chapter ("chapter4", 100, out c);
		Assert.Equal (0, d [4]);
		Assert.Equal (1, c [4]);
	}

	// counts: success, failed
	static Purchase Pack (Purchase.Item item, out int[] n)
	{
		Purchase p = null;
		int[] c = null;
		Make ("pack", g => p = Add<Purchase> (g, x => {
			x.item = item;
			x.coins = NewText ();
			c = Count (x.onSuccess, x.onFailed);
		}));
		Engine.Frame (0.02f);
		n = c;
		return p;
	}

	[Fact]
	public void J18_TheStorePaysOnlyWhenTheTestSaysSoAndThenThePackIsAdded ()
	{
		SetCoins (0);
		var pack = Pack (Purchase.Item.coins_normal_pack, out int[] n);
		Assert.Equal ("20 000", pack.coins.text);
		// Without SetNextPurchaseSucceeds the store reports failure, and no coins are added.
		pack.Buy ();
		Assert.Equal (new[] { 0, 1 }, n);
		Assert.Equal (0, Wallet.Coins);
		UM_InAppPurchaseManager.Client.SetNextPurchaseSucceeds ();
		pack.Buy ();
		Assert.Equal (new[] { 1, 1 }, n);
		Assert.Equal (20000, Wallet.Coins);
	}

	[Fact]
	public void AResultForAnotherItemIsIgnored ()
	{
		SetCoins (0);
		var small = Pack (Purchase.Item.coins_small_pack, out int[] s);
		var large = Pack (Purchase.Item.coins_large_pack, out int[] l);
		// the small pack's purchase is still pending, as Buy leaves it until its result comes
		UM_InAppPurchaseManager.Client.OnPurchaseFinished += (Action<UM_PurchaseResult>)Delegate.CreateDelegate (typeof(Action<UM_PurchaseResult>), small, "OnPurchaseFlowFinishedAction");
		UM_InAppPurchaseManager.Client.SetNextPurchaseSucceeds ();
		large.Buy ();
		// Only the large pack's item matches the result, so the small pack fires neither event,
		// and the 80000 coins come from the large pack alone.
		Assert.Equal (new[] { 0, 0 }, s);
		Assert.Equal (new[] { 1, 0 }, l);
		Assert.Equal (80000, Wallet.Coins);
	}

	// counts: started, start failed, completed, complete failed
	static AdsShower Ads (out int[] n)
	{
		AdsShower s = null;
		int[] c = null;
		Make ("ads", g => s = Add<AdsShower> (g, a => {
			a.rewardCoins = 50;
			c = Count (a.onStarted, a.onStartFailed, a.onCompleted, a.onCompleteFailed);
			// The reward is paid from onCompleted, so only completed ads pay.
			a.onCompleted.AddListener (a.GetReward);
		}));
		n = c;
		return s;
	}

	[Fact]
	public void J19_AWatchedAdPaysTheRewardOnceAfterItStarted ()
	{
		SetCoins (0);
		var ads = Ads (out int[] n);
		ads.Show ();
		// onStarted fires at once; completion comes on the next frame.
		Assert.Equal (new[] { 1, 0, 0, 0 }, n);
		Engine.Frame (0.02f);
		Assert.Equal (new[] { 1, 0, 1, 0 }, n);
		Text text = NewText ();
		ads.SetReceivedCoinsText (text);
		Assert.Equal ("You received 50 coins!", text.text);
		// through AdColony, a video pays only the shower that showed it
		var other = Ads (out int[] m);
		Advertisement.noFill = true;
		other.Show ();
		Assert.Equal (new[] { 1, 0, 0, 0 }, m);
		Engine.Frame (0.02f);
		ads.Show ();
		Engine.Frame (0.02f);
		Assert.Equal (new[] { 1, 0, 1, 0 }, m);
		Assert.Equal (new[] { 2, 0, 2, 0 }, n);
		// Three completions of 50 coins each: two by ads and one by other.
		Assert.Equal (150, Wallet.Coins);
	}

	[Fact]
	public void AdColonyStandsInAndFailuresFireTheirEvents ()
	{
		SetCoins (0);
		var ads = Ads (out int[] n);
		Advertisement.noFill = true;
		ads.Show ();
		Engine.Frame (0.02f);
		Assert.Equal (new[] { 1, 0, 1, 0 }, n);
		Advertisement.noFill = false;
		Advertisement.result = ShowResult.Skipped;
		ads.Show ();
		Engine.Frame (0.02f);
		// A skipped ad counts as a failed completion and pays nothing.
		Assert.Equal (new[] { 2, 0, 1, 1 }, n);
		Advertisement.noFill = AdColony.noFill = true;
		ads.Show ();
		// With both networks out of fill, the start fails at once and nothing else fires. Only the
		// first completion paid, so the wallet holds 50.
		Assert.Equal (new[] { 2, 1, 1, 1 }, n);
		Assert.Equal (50, Wallet.Coins);
	}

	[Fact]
	public void J20_DailyBonusOpensOnceOnALaterDayAndSchedulesTheNotification ()
	{
		DailyBonus bonus = null;
		int[] n = null;
		Make ("bonus", g => bonus = Add<DailyBonus> (g, b => n = Count (b.GetComponent<Dialog> ().onOpen)));
		// Without a saved time, the bonus neither opens nor schedules a notification.
		bonus.Refresh ();
		Assert.Equal (0, n [0]);
		Assert.Empty (UM_NotificationController.Instance.scheduled);
		PlayerPrefs.SetString ("DailyBonus_time_key", DateTime.Now.AddDays (-1).ToString ());
		bonus.Refresh ();
		// A second Refresh on the same day does not open the dialog again.
		bonus.Refresh ();
		Assert.Equal (1, n [0]);
		int seconds = Assert.Single (UM_NotificationController.Instance.scheduled).seconds;
		// The notification is due at most a day ahead and no earlier than the next midnight, with
		// 2 seconds of slack for the time the test has taken.
		Assert.InRange (seconds, (int)(DateTime.Today.AddDays (1) - DateTime.Now).TotalSeconds - 2, 86400);
		// the same day of the year, a year earlier, is another day
		PlayerPrefs.SetString ("DailyBonus_time_key", new DateTime (DateTime.Today.Year - 1, 1, 1).AddDays (DateTime.Today.DayOfYear - 1).ToString ());
		bonus.Refresh ();
		Assert.Equal (2, n [0]);
		Assert.Equal (2, UM_NotificationController.Instance.scheduled.Count);
	}
}
