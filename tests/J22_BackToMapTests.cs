/*
 * Tests the way back from a level to the map and into a trophy scene. A level's data object, saved
 * before leaving, makes the map's receiver activate that level's chapter, focus the camera on the
 * chapter's rails, move the marker to the level and play the chapter path backwards. The data
 * object is gone once another scene loads. A SceneDataTransfer carries next, previous and
 * leaderboard values into the trophy scene, where getters fill buttons and text and the collector
 * removes the transfer.
 */
using Com.LuisPedroFonseca.ProCamera2D;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class J22_BackToMapTests : MapTest
{
	CameraRails rails;
	GameObject chapter, marker;
	DOTweenPath path;
	int data;

	/// <summary>
	/// Builds the map: chapter 2's levels sit under one root, the chapter object starts inactive,
	/// and the marker starts at (5, 2).
	/// </summary>
	void MapScene ()
	{
		Make ("Camera", go => Add<ProCamera2D> (go));
		rails = Make ("Rails", go => Add<CameraRails> (go)).GetComponent<CameraRails> ();
		rails.Chapter2 = Make ("Focus2", null, rails.transform).transform;
		var levels = Make ("Chapter2Levels").transform;
		Make ("Help", null, levels).transform.position = new Vector3 (10, 0, 0);
		Make ("Fall", null, Make ("Group", null, levels).transform).transform.position = new Vector3 (40, 3, 0); // not a direct child
		chapter = new GameObject ("Chapter2");
		chapter.SetActive (false);
		marker = Make ("Marker2", go => Add<TouchKitMover> (go));
		marker.transform.position = new Vector3 (5, 2, 0);
		path = Ui<DOTweenPath> ("Path2");
		Make ("Receiver", go => Add<LevelDataReceiver> (go, r => {
			r.cameraRails = rails;
			r.chaptersRoots = new[] { Make ("Chapter1Levels").transform, levels };
			r.chapter2 = chapter;
			r.targetChapter2 = marker;
			r.chapter2Path = path;
			r.onData.AddListener (() => data++);
		}));
	}

	[Fact]
	public void J22_AfterALevelTheMapOpensItsChapterAtIt ()
	{
		LevelDataTransfer transfer = null;
		Engine.AddScene ("Map", MapScene);
		Engine.AddScene ("Fall", () => transfer = Make ("Data", go => Add<LevelDataTransfer> (go), Make ("Ui").transform).GetComponent<LevelDataTransfer> ());
		Engine.AddScene ("Menu", () => { });
		Application.LoadLevel ("Map");
		Assert.False (chapter.activeSelf);
		// Entered without level data, the map leaves chapter 2 closed and gives the camera no
		// target.
		Assert.Empty (ProCamera2D.Instance.CameraTargets);

		Application.LoadLevel ("Fall");
		transfer.Save ();
		Application.LoadLevel ("Map");
		Assert.Equal ("Fall", transfer.levelName);
		Assert.Equal (1, data);
		Assert.True (chapter.activeSelf);
		Assert.Same (rails.Chapter2, Assert.Single (ProCamera2D.Instance.CameraTargets).TargetTransform);
		// The rails move to Fall's x of 40, even though Fall is nested one group deep under the
		// chapter's root.
		Assert.Equal (40f, rails.transform.position.x);
		// The marker takes the level's x of 40 and keeps its own y of 2. The offset 35 is 40 - 5,
		// the marker's old x.
		Assert.Equal (new Vector3 (40, 2, 0), marker.transform.position);
		Assert.Equal (35f, marker.GetComponent<TouchKitMover> ().AdditionalOffset.x);
		Assert.True (path.isPlayingBackwards);
		Engine.Frame (0.02f);
		// One frame lets the camera follow its target to x 40.
		Assert.Equal (40f, ProCamera2D.Instance.transform.position.x);

		Application.LoadLevel ("Menu");
		Engine.Frame (0.02f);
		// Unity's == reports a destroyed object as null, so this checks that the menu load
		// destroyed the transfer.
		Assert.True (transfer == null);
		Assert.Empty (errors);
	}

	[Fact]
	public void TrophySceneGetsNextPrevAndLeaderboard_CollectorEndsTheTransfer ()
	{
		SceneChangeTrigger next = null, back = null;
		Text board = null;
		Engine.AddScene ("Fall", () => {
			MainCamera ();
			Make ("Data", go => Add<SceneDataTransfer> (go), Make ("Ui").transform);
		});
		Engine.AddScene ("TrophyShower", () => {
			MainCamera ();
			next = Make ("Next", go => { Add<SceneChangeTrigger> (go); Add<SceneDataGetterNextSceneName> (go); }).GetComponent<SceneChangeTrigger> ();
			back = Make ("Back", go => { Add<SceneChangeTrigger> (go); Add<SceneDataGetterPrevSceneName> (go); }).GetComponent<SceneChangeTrigger> ();
			board = Ui<Text> ("Board");
			Make ("BoardId", go => Add<SceneDataGetterText> (go, g => { g.text = board; g.param = SceneDataTransfer.Param.leaderboardId; }));
			Make ("Collector", go => Add<SceneDataCollector> (go));
		});
		Engine.AddScene ("Trap", () => { });
		Application.LoadLevel ("Fall");
		Object.FindObjectOfType<SceneDataTransfer> ().TransferToTrophyScene ("Trap", LeaderboardId.Chapter2, 0.5f, false);
		Run (0.6f);
		Assert.Equal ("TrophyShower", Application.loadedLevelName);
		// The next scene is the one passed in, and the previous scene is the one the transfer
		// left: Fall.
		Assert.Equal ("Trap/Fall/leaderboard_chapter_2", next.sceneName + "/" + back.sceneName + "/" + board.text);

		next.Enter ();
		Run (1.1f);
		Assert.Equal ("Trap", Application.loadedLevelName);
		// By the time Trap is running, the collector has removed the transfer.
		Assert.Null (Object.FindObjectOfType<SceneDataTransfer> ());
		Assert.Empty (errors);
	}
}
