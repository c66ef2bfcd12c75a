/*
 * Serializable record of one level run, with best values carried over from earlier saves. It
 * computes coins, score and stars from the run's counters. ProgressSaver fills it in, merges it
 * with the saved copy and writes it to disk.
 */
using System;
using UnityEngine;

[Serializable]
public class Progress
{
	public string sceneName;

	public float time;

	public int countOfCollision;
	public int countOfDeath;
	public int countOfRestartUsage;
	public int countOfPauseUsage;

	public int countOfCatchedLights;

	public int totalCountOfCachedLights;
	public int totalCountOfLights;

	public float score;

	public float bestScore;

	/// <summary>
	/// Start at the worst possible values, so the first UpdateBests against a fresh Progress simply
	/// takes this run's values.
	/// </summary>
	public float bestTime = float.MaxValue;
	public int bestCountOfDeath = int.MaxValue;
	public int bestCountOfCatchedLights = int.MinValue;

	/// <summary>
	/// A positive time is set only when a run is completed.
	/// </summary>
	public bool Done ()
	{
		return time > 0;
	}

	public Progress LoadOld ()
	{
		return ProgressSaver.ForceLoad (sceneName);
	}

	/// <summary>
	/// Expects oldProgress to be this scene's saved record. Each best keeps whichever of the saved
	/// best and the current run is better.
	/// </summary>
	public void UpdateBests (Progress oldProgress)
	{
		bestTime = Mathf.Min (time, oldProgress.bestTime);
		bestCountOfDeath = Mathf.Min (countOfDeath, oldProgress.bestCountOfDeath);
		bestCountOfCatchedLights = Mathf.Max (countOfCatchedLights, oldProgress.bestCountOfCatchedLights);
		bestScore = Mathf.Max (score, oldProgress.bestScore);
	}

	/// <summary>
	/// Adds the saved lifetime total to this run's total, so the light count keeps growing across
	/// saves.
	/// </summary>
	public void Merge (Progress oldProgress)
	{
		totalCountOfCachedLights += oldProgress.totalCountOfCachedLights;
	}

	/// <summary>
	/// For example, a completed run with 4 lights gives 150 + 60 = 210 coins; an unfinished run
	/// gives 0.
	/// </summary>
	public int CalculateCoins ()
	{
		if (Done ()) {
			int result = 150;
			result += 15 * countOfCatchedLights;
			return result;
		}

		return 0;
	}

	/// <summary>
	/// For example, 2 lights, 60 seconds and 1 death give 3000 + 6000 + 9000 = 18000. Runs of 120
	/// seconds or more, and 10 or more deaths, add nothing. The result is also stored in score.
	/// </summary>
	public float CalculateScore ()
	{
		float result = 0;

		result += 1500 * countOfCatchedLights;
		result += Mathf.Max (0, 120 - time) * 100;
		result += Mathf.Max (0, 10 - countOfDeath) * 1000;

		return score = result;
	}

	public int CountOfStars ()
	{
		return CountOfStars (false);
	}

	public int CountOfStars (bool best)
	{
		// With no lights in the level, a finished run counts as a full ratio of 1 and gets 3
		// stars.
		float coef = time > 0 ? 1 : 0;
		if (totalCountOfLights > 0) {
			if (best) {
				coef = (float)bestCountOfCatchedLights / totalCountOfLights;
			} else {
				coef = (float)countOfCatchedLights / totalCountOfLights;
			}
		}
		// Ratio thresholds are 0.25, 0.7 and 1. For example, 3 of 4 lights gives 0.75, which is 2
		// stars.
		int result = 0;
		if (coef >= 0.25f) {
			result++;
		}
		if (coef >= 0.7f) {
			result++;
		}
		if (coef >= 1) {
			result++;
		}

		return result;
	}

	/// <summary>
	/// Clears only the collision, death and pause counters. Lights, restart count and time keep
	/// their values.
	/// </summary>
	public void Reset ()
	{
		countOfCollision = 0;
		countOfDeath = 0;
		countOfPauseUsage = 0;
	}
}
