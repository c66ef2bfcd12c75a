/*
 * Tracks the current level run and saves it to a per-scene file. Awake publishes the instance in
 * current and builds a fresh Progress. OnEnable resets the counters and subscribes to scene
 * loading, pause and each character's collision, death and light-catch events; OnDisable removes
 * those subscriptions. CompleteTracking stores the elapsed time, merges the run with the saved
 * file, writes it and updates a static cache that Load reads from.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class ProgressSaver : MonoBehaviour
{
	public static ProgressSaver current;

	private Progress progress;

	private string fileName;

	public delegate void OnLevelCompleted ();

	/// <summary>
	/// Called after the completed run has been saved.
	/// </summary>
	public OnLevelCompleted onLevelCompleted;

	/// <summary>
	/// Each character must carry CollisionDetector, DiedEvent and SoulCatcher components, because
	/// OnEnable and OnDisable use all three without null checks.
	/// </summary>
	public GameObject[] characters;

	public List<SoulActor> souls;

	private float startTime;

	/// <summary>
	/// Static cache of progress by scene name, so it outlives scene loads. Save refreshes the entry
	/// for the current scene.
	/// </summary>
	static Dictionary<string, Progress> progressesCache = new Dictionary<string, Progress> ();

	private static string folderName = "levelProgress20";
	private static string format = "evil_data";

	public static string GetFolder ()
	{
		return Application.persistentDataPath + "/" + folderName;
	}

	public static string GetFileName (string sceneName)
	{
		// For example, scene "Level1" maps to persistent data
		// path/levelProgress20/Level1.evil_data.
		return GetFolder () + "/" + sceneName + "." + format;
	}

	void Awake ()
	{
		current = this;

		startTime = Time.time;

		FileUtils.CreateDirectory (GetFolder ());

		// Built in Awake because OnEnable calls progress.Reset, and Unity runs Awake before
		// OnEnable.
		progress = new Progress ();
		progress.sceneName = Application.loadedLevelName;
		progress.totalCountOfLights = souls.Count;
		gameObject.Log (Application.loadedLevelName + ":Count of Lights:" + progress.totalCountOfLights);

		fileName = GetFileName (Application.loadedLevelName);
	}

	/// <summary>
	/// Restarts the run timer, so the time saved by CompleteTracking is measured from here rather
	/// than from Awake.
	/// </summary>
	public void StarTracking ()
	{
		startTime = Time.time;
	}

	public void CompleteTracking ()
	{
		progress.time = Time.time - startTime;
		Save ();

		if (onLevelCompleted != null) {
			onLevelCompleted ();
		}

		SendLeaderboard ();
	}

	private void SendLeaderboard ()
	{
		int chapterScore = 0;
		LeaderboardId id = LeaderboardId.Chapter1;
		if (ChapterUtils.IsLevelFromChapter (Application.loadedLevelName, LeaderboardId.Chapter1)) {
			id = LeaderboardId.Chapter1;
		}
		if (ChapterUtils.IsLevelFromChapter (Application.loadedLevelName, LeaderboardId.Chapter2)) {
			id = LeaderboardId.Chapter2;
		}
		if (ChapterUtils.IsLevelFromChapter (Application.loadedLevelName, LeaderboardId.Chapter3)) {
			id = LeaderboardId.Chapter3;
		}
		chapterScore = (int)ChapterUtils.LoadChapterScore (gameObject, id.ToDescriptionString ());
	}

	/// <summary>
	/// Always reads from disk, skipping the cache. A missing or unreadable file gives a new
	/// Progress, and sceneName is set in both cases.
	/// </summary>
	public static Progress ForceLoad (string sceneName)
	{
		string fileName = GetFileName (sceneName);
		Progress progress = FileUtils.LoadFile <Progress> (fileName);
		progress = progress == null ? new Progress () : progress;
		progress.sceneName = sceneName;

		return progress;
	}

	public static Progress Load (string sceneName)
	{
		if (progressesCache.ContainsKey (sceneName)) {
			return progressesCache [sceneName];
		}
		
		Progress progress = ForceLoad (sceneName);
		progressesCache [sceneName] = progress;
		
		return progress;
	}

	/// <summary>
	/// The order matters: the score is computed first so UpdateBests can compare it. The old record
	/// is read from disk before it is overwritten, and merging happens before saving so the file
	/// holds the combined totals.
	/// </summary>
	public void Save ()
	{
		gameObject.Log ("ProgressSaver, saving to:" + fileName);
		
		progress.CalculateScore ();
		
		Progress oldProgress = progress.LoadOld ();
		progress.UpdateBests (oldProgress);
		progress.Merge (oldProgress);
		
		FileUtils.SaveFile (fileName, progress);
		
		progressesCache [progress.sceneName] = progress;
	}

	private void OnEnable ()
	{
		progress.Reset ();

		Loading.onPreLoadingScene += OnLoadingScene;
		PauseMenu.onPauseActivationComplete += OnPause;

		foreach (GameObject character in characters) {
			CollisionDetector collisionDetector = character.GetComponent<CollisionDetector> ();
			collisionDetector.onCollisionEnter += OnCharacterCollisionEnter;
			DiedEvent diedEvent = character.GetComponent<DiedEvent> ();
			diedEvent.onDied += OnCharacterDied;
			SoulCatcher catcher = character.GetComponent<SoulCatcher> ();
			catcher.onLightCatched += OnCharacterCatchedSoul;
		}
	}

	private void OnDisable ()
	{
		Loading.onPreLoadingScene -= OnLoadingScene;
		PauseMenu.onPauseActivationComplete -= OnPause;

		foreach (GameObject character in characters) {
			CollisionDetector collisionDetector = character.GetComponent<CollisionDetector> ();
			collisionDetector.onCollisionEnter -= OnCharacterCollisionEnter;
			DiedEvent diedEvent = character.GetComponent<DiedEvent> ();
			diedEvent.onDied -= OnCharacterDied;
			SoulCatcher catcher = character.GetComponent<SoulCatcher> ();
			catcher.onLightCatched -= OnCharacterCatchedSoul;
		}
	}

	/// <summary>
	/// targetScene is either a scene name or a scene index. Loading the scene that is already open
	/// counts as a restart.
	/// </summary>
	private void OnLoadingScene (object targetScene)
	{
		if (targetScene.GetType () == typeof(string)) {
			if (Application.loadedLevelName.Equals (targetScene)) {
				progress.countOfRestartUsage += 1;
			}
		} else if (Application.loadedLevel.Equals (targetScene)) {
			progress.countOfRestartUsage += 1;
		}
	}

	private void OnPause ()
	{
		progress.countOfPauseUsage++;
	}

	private void OnCharacterCollisionEnter (Collision2D coll)
	{
		progress.countOfCollision++;
	}

	private void OnCharacterDied ()
	{
		progress.countOfDeath++;
	}

	private void OnCharacterCatchedSoul ()
	{
		progress.countOfCatchedLights++;
		progress.totalCountOfCachedLights++;
	}

	/// <summary>
	/// Accepts only names with exactly one dot followed by the save extension, so scenes whose
	/// names contain dots are not listed.
	/// </summary>
	private static bool IsSavedData (string fileName)
	{
		string[] split = fileName.Split (new char[]{ '.' });
		return split.Length == 2 && split [1] == format;
	}

	private static string GetSceneName (string fileName)
	{
		string[] split = fileName.Split (new char[]{ '.' });
		return split [0];
	}

	/// <summary>
	/// Lists scene names from the saved file names, for example "Level1" from "Level1.evil_data",
	/// without loading the files.
	/// </summary>
	public static List<string> GetSavedSceneNames ()
	{
		List<string> result = new List<string> ();

		FileInfo[] files = FileUtils.FilesInfoInDirectory (GetFolder ());
		if (files != null) {
			foreach (FileInfo file in files) {
				if (IsSavedData (file.Name)) {
					result.Add (GetSceneName (file.Name));
				}
			}
		}

		return result;
	}

	public Progress GetProgress ()
	{
		return progress;
	}
}
