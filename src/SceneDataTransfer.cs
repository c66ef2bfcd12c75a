/*
 * Carries string values between scenes. TransferToTrophyScene records the next and previous scene
 * names and a leaderboard description, keeps this object alive across loads, and loads the trophy
 * scene. Getter components there read the values by key or by Param.
 */
using UnityEngine;
using System.Collections.Generic;

public class SceneDataTransfer : MonoBehaviour {
	
	private static string TROPHY_SCENE_NAME = "TrophyShower";

	public static string SCENE_NAME_NEXT = "scene_name_next";
	public static string SCENE_NAME_PREV = "scene_name_prev";
	public static string LEADERBOARD_ID = "leaderboard_id";

	public enum Param {
		nextSceneName,
		prevSceneName,
		leaderboardId
	}

	public Dictionary<string, string> data = new Dictionary<string, string>();

	public delegate void OnTrigger();

	public void TransferToTrophyScene(string sceneName, LeaderboardId leaderboardId, float time, bool showLoading) {
		// DontDestroyOnLoad applies only to root objects, so the object is detached from its
		// parent first.
		transform.parent = null;

		data[SCENE_NAME_NEXT] = sceneName;
		data[SCENE_NAME_PREV] = Application.loadedLevelName;
		data[LEADERBOARD_ID] = leaderboardId.ToDescriptionString();
				
		DontDestroyOnLoad(gameObject);
		Loading.LoadLevel(TROPHY_SCENE_NAME, time, showLoading);
	}

	/// <summary>
	/// The indexer throws if the key was never set, for example before TransferToTrophyScene has
	/// run.
	/// </summary>
	public string GetValue(Param param) {
		switch (param) {
		case Param.nextSceneName: 
			return data[SCENE_NAME_NEXT];
		case Param.prevSceneName: 
			return data[SCENE_NAME_PREV];
		case Param.leaderboardId: 
			return data[LEADERBOARD_ID];
		default:
			return null;
		}
	}
}
