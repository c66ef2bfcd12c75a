using UnityEngine;
using System.Collections;

public class Loading : MonoBehaviour
{
	private const string LOADING_ASYNC_SCENE_NAME = "LoadingShower";
	private const float LOADING_ASYNC_SCENE_DELAY = 2f;
	
	public delegate void OnLoadingScene(string targetScene);

	/// <summary>
	/// Action: when load called, before start loading
	/// </summary>
	public static OnLoadingScene onPreLoadingScene;

	/// <summary>
	/// Action: load called, chance to do saves
	/// </summary>
	public static OnLoadingScene onLoadingScene;

	public string targetScene;
	public bool loadAsync;

	private static Hashtable args;

	/// <summary>
	/// Load scene with fader
	/// </summary>
	/// <param name="targetScene">Target scene. Used in Application.LoadLevel(...)</param>
	public static void LoadLevel (string targetScene)
	{
		LoadLevel (targetScene, 1f);
	}

	/// <summary>
	/// Load scene with fader
	/// </summary>
	/// <param name="targetScene">Target scene. Used in Application.LoadLevel(...)</param>
	/// <param name="hideTime">Set time of for fader animation.</param>
	public static void LoadLevel (string targetScene, float hideTime)
	{
		LoadLevel (targetScene, hideTime, false);
	}

	/// <summary>
	/// Load scene with fader
	/// </summary>
	/// <param name="targetScene">Target scene. Used in Application.LoadLevel(...)</param>
	/// <param name="hideTime">Set time of for fader animation.</param>
	/// <param name="loadAsync">Set true if you want to load asynchronously</param>
	public static void LoadLevel(string targetScene, float hideTime, bool loadAsync) {
		print ("Called to LoadLevel, try to load " + targetScene + (hideTime > 0f ? (" width HideAnimation") : ( string.Empty)));
		if (onPreLoadingScene != null) {
			onPreLoadingScene(targetScene);
		}
		// The Loading component lives on the main camera so iTween's oncomplete and onupdate
		// callbacks reach it there; it is added on first use.
		Loading loading = Camera.main.GetComponent<Loading>();
		if (loading == null) {
			loading = Camera.main.gameObject.AddComponent<Loading>();
		}
		loading.targetScene = targetScene;
		loading.loadAsync = loadAsync;
		PostLoading postLoading = Camera.main.GetComponent<PostLoading>();
		args = iTween.Hash (
            "from", 0f, "to", 1f, "time", hideTime,
            "amount", 1,
            "oncompletetarget", Camera.main.gameObject, "oncomplete", "OnCameraFadeComplete",
            "onupdatetarget", Camera.main.gameObject, "onupdate", "OnHiderUpdate",
            "ignoretimescale", true
		);
		// The fade runs on the PostLoading hider, so the main camera must carry a PostLoading with
		// a hider set, or this call fails.
		iTween.ValueTo(postLoading.hider.gameObject, args);
	}

	private void OnCameraFadeComplete ()
	{
		// Pre-loading listeners are cleared before the scene changes, so every subscriber must
		// register again for each load.
		args = null;
		onPreLoadingScene = null;
		
		if (onLoadingScene != null) {
			onLoadingScene(targetScene);
		}
		// onLoadingScene is also cleared after the call, so a listener fires once per load.
		onLoadingScene = null;
		if (loadAsync) {
			// The static field outlives the scene change; the Loading instance in the loading
			// scene picks it up in Update.
			targetSceneForAsyncLoading = targetScene;
			Application.LoadLevel(LOADING_ASYNC_SCENE_NAME);
		} else {
			Application.LoadLevel(targetScene);
		}
	}

	private void Update ()
	{
		if (targetSceneForAsyncLoading != null) {
			LoadingAsync();
		}
	}

	private void LoadingAsync ()
	{
		if (targetSceneForAsyncLoading != null) {
			StartCoroutine(LoadNewScene(targetSceneForAsyncLoading));
			// Clearing the field right after starting the coroutine ensures the async load starts
			// only once.
			targetSceneForAsyncLoading = null;
		}
	}

	static string targetSceneForAsyncLoading = null;
	IEnumerator LoadNewScene (object target)
	{
		// The loading scene stays on screen for at least LOADING_ASYNC_SCENE_DELAY seconds, even
		// if the target scene is small.
		yield return new WaitForSeconds(LOADING_ASYNC_SCENE_DELAY);
		AsyncOperation async = Application.LoadLevelAsync((string) target);
		while (!async.isDone) {
			yield return null;
		}
	}
}
