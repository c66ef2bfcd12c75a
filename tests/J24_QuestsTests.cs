/*
 * Tests the quest flow. Level plays a short level in "Cave" and leaves a LevelDataTransfer behind.
 * Map builds the map scene with three QuestActors and a QuestManager, and CheckLevelData moves the
 * level's result into the quests. done, none and animated count the manager's events and the third
 * actor's completion animation. Quest levels persist in PlayerPrefs, so targets seen after
 * Engine.Reset come from saved values.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class J24_QuestsTests : EngineTest
{
	QuestManager manager;
	/// <summary>
	/// By questIndex: 0 collects stars, 1 catches souls and 2 finishes levels without dying, as the
	/// texts below show.
	/// </summary>
	QuestActor[] actors = new QuestActor[3];
	int done, none, animated;

	// The player catches `caught` of `souls` souls, maybe dies, and finishes; the transfer goes on to the map.
	static void Level (int souls, int caught, bool die)
	{
		Engine.AddScene ("Cave", () => { });
		Application.LoadLevel ("Cave");
		// This transfer is still found in the Map scene by the third test, which clears and sets
		// its Completed flag.
		var transfer = Add<LevelDataTransfer> (Make ("Transfer"));
		var player = Make ("Player", g => { Add<CollisionDetector> (g); Add<SoulCatcher> (g); Add<DiedEvent> (g, d => { d.enabled = false; d.respawn = false; }); });
		var list = new List<SoulActor> ();
		for (int i = 0; i < souls; i++) list.Add (Add<SoulActor> (Make ("Soul", g => { g.tag = "Soul"; Add<Collider2D> (g); })));
		Make ("Saver", g => Add<ProgressSaver> (g, s => { s.characters = new[] { player }; s.souls = list; }));
		Run (1);
		// Each caught soul is simulated with a trigger message to the player.
		for (int i = 0; i < caught; i++) player.SendMessage ("OnTriggerEnter2D", list [i].GetComponent<Collider2D> ());
		// DiedEvent was created disabled with respawn off; enabling it records the death.
		if (die) player.GetComponent<DiedEvent> ().enabled = true;
		// Tracking is completed and saved before Completed is set. CheckLevelData ignores a
		// transfer that is not Completed, as the third test shows.
		ProgressSaver.current.CompleteTracking ();
		transfer.Save ();
		transfer.Completed = true;
	}

	void Map ()
	{
		Engine.AddScene ("Map", () => { });
		Application.LoadLevel ("Map");
		for (int i = 0; i < 3; i++) {
			actors [i] = Add<QuestActor> (Make ("Quest"), a => { a.text = Add<Text> (Make ("Text")); a.progress = Add<Image> (Make ("Bar")); a.questIndex = i; });
		}
		// animated counts only the no-death quest's completion animation.
		actors [2].onQuestCompletedAnimationDone.AddListener (() => animated++);
		manager = Make ("Quests", g => Add<QuestManager> (g, m => {
			m.questImages = Array.ConvertAll (actors, a => Add<Image> (Make ("Icon")));
			m.withoutDeath = new Sprite ();
			m.questActors = actors;
			m.onQuestCompleted.AddListener (() => done++);
			m.onNoQuestCompleted.AddListener (() => none++);
		})).GetComponent<QuestManager> ();
		foreach (var a in actors) a.questManager = manager;
	}

	int[] Targets ()
	{
		return Array.ConvertAll (actors, a => a.maxCount);
	}

	[Fact]
	public void J24_LevelDoneCountsTowardQuestsInUnscaledTimeAndRewardRaisesTheQuest ()
	{
		Level (2, 2, false);
		Map ();
		Assert.Same (manager.withoutDeath, manager.questImages [2].sprite);
		// With timeScale 0 the completion animation still ends within Run(4), so it runs on
		// unscaled time.
		Time.timeScale = 0;
		manager.CheckLevelData ();
		Run (4);
		Assert.Equal (new[] { 1, 1 }, new[] { done, animated });
		Assert.Equal ("Collect stars: 3/3", actors [0].text.text);
		Assert.Equal ("Catch souls: 2/5", actors [1].text.text);
		Assert.Equal ("Finish levels without dying: 1/1", actors [2].text.text);
		int coins = Wallet.Coins;
		// This reward pays 100 coins, doubles the stars target from 3 to 6 and saves stars quest
		// level 2.
		actors [0].GetReward ();
		Assert.Equal (coins + 100, Wallet.Coins);
		Assert.Equal (6, actors [0].maxCount);
		Assert.Equal (2, PlayerPrefs.GetInt ("level_Quest_Stars"));
	}

	[Fact]
	public void QuestTargetsAndRewardsRisePerLevelAndAreSaved ()
	{
		// Saving level 3 for this key makes the souls target 15, three times the level-1 target of
		// 5 seen in the first test.
		PlayerPrefs.SetInt ("level_Quest_Seeds", 3);
		Level (1, 1, false);
		Map ();
		Assert.Equal (new[] { 3, 15, 1 }, Targets ());
		manager.CheckLevelData ();
		int coins = Wallet.Coins;
		foreach (var a in actors) a.GetReward ();
		// The stars and no-death quests are complete and pay 200 coins together; the souls quest
		// at 1 of 15 is not.
		Assert.Equal (coins + 200, Wallet.Coins);
		var text = Add<Text> (Make ("Button"));
		actors [1].SetButtonGetRewardText (text);
		Assert.Equal ("Get 150 coins", text.text);
		actors [0].SetReceivedRewardText (text);
		// After its reward, the stars quest already reports its next level's reward of 125.
		Assert.Equal ("You received 125 coins!", text.text);
		Engine.Reset ();
		Map ();
		// The rebuilt map reads the raised levels from PlayerPrefs: stars 6 and no-death 2, while
		// souls stays at 15.
		Assert.Equal (new[] { 6, 15, 2 }, Targets ());
	}

	[Fact]
	public void OnlyACompletedLevelCountsAndNoQuestDoneIsReported ()
	{
		Level (4, 1, true);
		Map ();
		var transfer = UnityEngine.Object.FindObjectOfType<LevelDataTransfer> ();
		transfer.Completed = false;
		manager.CheckLevelData ();
		// A transfer that is not Completed is ignored and fires no event at all.
		Assert.Equal (0, none);
		transfer.Completed = true;
		manager.CheckLevelData ();
		Run (4);
		// With 1 of 4 souls and a death, no quest completes, so only onNoQuestCompleted fires.
		Assert.Equal (new[] { 1, 0 }, new[] { none, done });
		Assert.Equal ("Collect stars: 1/3", actors [0].text.text);
		Assert.Equal ("Finish levels without dying: 0/1", actors [2].text.text);
	}
}
