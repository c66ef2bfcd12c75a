// Stand-in for Ultimate Mobile: UM_GameServiceManager, a local sign-in service (connects one frame after Connect) keeping achievements and best leaderboard scores in memory.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum UM_ConnectionState { UNDEFINED, CONNECTING, CONNECTED, DISCONNECTED }
public enum UM_TimeSpan { ALL_TIME, WEEK, TODAY }
public enum UM_CollectionType { GLOBAL, FRIENDS }

public class UM_GameServiceManager : MonoBehaviour
{
	public static event Action OnPlayerConnected;
	public static event Action OnPlayerDisconnected;
	public static event Action<UM_ConnectionState> OnConnectionStateChnaged;
	public static event Action<UM_LeaderboardResult> ActionScoreSubmitted;

	static UM_GameServiceManager instance;
	readonly Dictionary<string, float> achievements = new Dictionary<string, float>();
	readonly Dictionary<string, UM_Leaderboard> leaderboards = new Dictionary<string, UM_Leaderboard>();

	public UM_ConnectionState ConnectionSate { get; private set; }
	public UM_Player Player { get; private set; }
	public bool IsConnected { get { return ConnectionSate == UM_ConnectionState.CONNECTED; } }

	static UM_GameServiceManager()
	{
		// Engine.Reset sets all four events to null, so any handler must subscribe again after
		// each reset.
		Engine.onReset += () => OnPlayerConnected = OnPlayerDisconnected = null;
		Engine.onReset += () => { OnConnectionStateChnaged = null; ActionScoreSubmitted = null; };
	}

	// Lives on a hidden object kept across scene loads; Engine.Reset destroys it, and with it the kept state.
	public static UM_GameServiceManager Instance {
		get {
			if (instance == null) {
				var go = new GameObject("UM_GameServiceManager");
				DontDestroyOnLoad(go);
				instance = go.AddComponent<UM_GameServiceManager>();
			}
			return instance;
		}
	}

	public void Connect()
	{
		if (ConnectionSate != UM_ConnectionState.CONNECTED) {
			SetState(UM_ConnectionState.CONNECTING);
		}
	}

	// Signs out at once.
	public void Disconnect()
	{
		SetState(UM_ConnectionState.DISCONNECTED);
		if (OnPlayerDisconnected != null) OnPlayerDisconnected();
	}

	// Sign-in answers on the next frame, as a real service answers later.
	void Update()
	{
		if (ConnectionSate == UM_ConnectionState.CONNECTING) {
			// The player is always named "Player" in this stub, whereas Ultimate Mobile reports
			// the account that actually signed in.
			Player = new UM_Player("Player");
			SetState(UM_ConnectionState.CONNECTED);
			print("UM_GameServiceManager: " + Player.Name + " connected");
			if (OnPlayerConnected != null) OnPlayerConnected();
		}
	}

	void SetState(UM_ConnectionState state)
	{
		ConnectionSate = state;
		if (OnConnectionStateChnaged != null) OnConnectionStateChnaged(state);
	}

	public void UnlockAchievement(string id)
	{
		print("UM_GameServiceManager: achievement " + id + " unlocked");
		achievements[id] = 100f;
	}

	public void IncrementAchievement(string id, float percentages)
	{
		achievements[id] = Mathf.Min(100f, GetAchievementProgress(id) + percentages);
		print("UM_GameServiceManager: achievement " + id + " at " + achievements[id] + "%");
	}

	public float GetAchievementProgress(string id)
	{
		float progress;
		return achievements.TryGetValue(id, out progress) ? progress : 0f;
	}

	public void SubmitScore(string leaderboardId, long score)
	{
		var board = GetLeaderboard(leaderboardId);
		UM_LeaderboardResult result;
		if (IsConnected) {
			print("UM_GameServiceManager: score " + score + " submitted to " + leaderboardId);
			board.Submit(score);
			result = new UM_LeaderboardResult(board, null);
		} else {
			result = new UM_LeaderboardResult(board, new UM_Error(1, "Player is not connected"));
		}
		if (ActionScoreSubmitted != null) ActionScoreSubmitted(result);
	}

	public UM_Leaderboard GetLeaderboard(string leaderboardId)
	{
		UM_Leaderboard board;
		if (!leaderboards.TryGetValue(leaderboardId, out board)) {
			leaderboards[leaderboardId] = board = new UM_Leaderboard();
		}
		return board;
	}

	/// <summary>
	/// This method and the two leaderboard UI methods below only print a line in this stub; in
	/// Ultimate Mobile they open the platform's native game-service screens.
	/// </summary>
	public void ShowAchievementsUI()
	{
		print("UM_GameServiceManager: achievements UI shown");
	}

	public void ShowLeaderBoardsUI()
	{
		print("UM_GameServiceManager: leaderboards UI shown");
	}

	public void ShowLeaderBoardUI(string leaderboardId)
	{
		print("UM_GameServiceManager: leaderboard UI shown for " + leaderboardId);
	}
}

public class UM_Player
{
	public string Name { get; private set; }

	public UM_Player(string name)
	{
		Name = name;
	}
}

public class UM_Error
{
	public int Code { get; private set; }
	public string Description { get; private set; }

	public UM_Error(int code, string description)
	{
		Code = code;
		Description = description;
	}
}

public class UM_LeaderboardResult
{
	public UM_Leaderboard Leaderboard { get; private set; }
	public UM_Error Error { get; private set; }
	public bool IsSucceeded { get { return Error == null; } }

	public UM_LeaderboardResult(UM_Leaderboard leaderboard, UM_Error error)
	{
		Leaderboard = leaderboard;
		Error = error;
	}
}

// One leaderboard holding the local player's best submitted score.
public class UM_Leaderboard
{
	public bool CurrentPlayerScoreLoaded { get; private set; }
	long best;

	public bool IsValid { get { return true; } }

	internal void Submit(long score)
	{
		best = CurrentPlayerScoreLoaded ? Math.Max(best, score) : score;
		CurrentPlayerScoreLoaded = true;
	}

	// Rank is 0-based; the local player is the board's only player, so it ranks first (0). The same best counts for every span and collection.
	public UM_Score GetCurrentPlayerScore(UM_TimeSpan timeSpan, UM_CollectionType collection)
	{
		return CurrentPlayerScoreLoaded ? new UM_Score(best, 0) : null;
	}
}

public class UM_Score
{
	public long LongScore { get; private set; }
	public int Rank { get; private set; }

	public UM_Score(long score, int rank)
	{
		LongScore = score;
		Rank = rank;
	}
}
