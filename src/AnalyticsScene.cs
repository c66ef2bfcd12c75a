/*
 * Starts Flurry, Amplitude and Google Analytics on Awake, then reports scene or level start and
 * end to those services and to GameAnalytics, outside the editor. On enable, a present and enabled
 * ProgressSaver.current marks the scene as a level: the script subscribes to level completion and
 * to each character's death and soul-catch events, then logs a level start. Otherwise it logs a
 * scene start. OnDisable removes those subscriptions, or logs the scene exit.
 */
using UnityEngine;
using GameAnalyticsSDK;

public class AnalyticsScene : SuperAnalytics {
	/// <summary>
	/// 30 * 60 * 1000 = 1,800,000, thirty minutes in milliseconds.
	/// </summary>
	private const int SESSION_TIMEOUT = 30 * 60 * 1000;
	private static string ANDROID_API_KEY_FLURRY = "YOUR_FLURRY_ANDROID_API_KEY";
	public GoogleAnalyticsV3 googleAnalytcs;
	private ProgressSaver currentProgressSaver;
	private bool isLevel;
	public bool track = true;

#region Unity_Methods
	protected override void Awake(){
		base.Awake ();
		InitFlurry ();
		InitAmplitude ();
		InitGoogle ();
	}

	void InitFlurry (){
		Analytics.FlurryAndroid.SetLogEnabled (true);
		Analytics.FlurryAndroid.SetContinueSessionMillis (SESSION_TIMEOUT);
		Analytics.FlurryIOS.SetDebugLogEnabled (true);
		Analytics.FlurryIOS.SetSessionContinueSeconds (SESSION_TIMEOUT);
		Analytics.Flurry.Instance.LogAppVersion ( Version);
		Analytics.Flurry.Instance.StartSession ( "ios_api_key",ANDROID_API_KEY_FLURRY );
	}

	void InitAmplitude(){
		Amplitude	amplitude = Amplitude.Instance;
		amplitude.logging = true;
		amplitude.trackSessionEvents(true);
		amplitude.init("YOUR_AMPLITUDE_API_KEY");
		amplitude.startSession();
	}

	void InitGoogle(){
		print ("Is need to initizalise Google Analytics checking...");
		// Sets up and instantiates the prefab only when no tracker instance exists yet; with no
		// prefab assigned it logs an error and returns.
		if (GoogleAnalyticsV3.instance == null) {
			if(googleAnalytcs == null){Debug.LogError("("+Application.loadedLevelName+"), AnalyticsScene. GAV3 isn't exists"); return;}
			googleAnalytcs.productName = "MelveNia";
			googleAnalytcs.androidTrackingCode = "UA-00000000-3";
			googleAnalytcs.IOSTrackingCode = "UA-00000000-2";
			googleAnalytcs.otherTrackingCode = "UA-00000000-1";
			googleAnalytcs.sessionTimeout = SESSION_TIMEOUT;
			googleAnalytcs.bundleIdentifier = Application.bundleIdentifier;
			googleAnalytcs.bundleVersion = Version;
			Instantiate(googleAnalytcs);
			print ("Google Analytics had initialised");
		}
	}

	void OnEnable(){
		currentProgressSaver = ProgressSaver.current;
		// Cached so that OnDisable unsubscribes from the same saver, even if ProgressSaver.current
		// has changed since.
		isLevel = currentProgressSaver && currentProgressSaver.enabled;
		if(track){
			if(isLevel){
				currentProgressSaver.onLevelCompleted += OnLevelCompleted;
				foreach(var c in currentProgressSaver.characters){
					// Each character needs DiedEvent and SoulCatcher components, because a null
					// result makes the += throw.
					var died = c.GetComponent<DiedEvent>();
					died.onDied += OnCharacterDied;
					var sc = c.GetComponent<SoulCatcher>();
					sc.onLightCatched += OnCharacterCatchedSoul;
				}
				LogLevel(true);
			}
			else LogScene(true);
		}
	}

	void LogScene(bool start){
		if(!Application.isEditor){
			string pre = "scene:"+ SceneName;
			// For example, SceneName Menu gives scene:Menu:Start on enable and scene:Menu:Exit on
			// disable.
			var name = pre + (start?":Start":":Exit");
			GameAnalytics.NewDesignEvent(name);
			Amplitude.Instance.logEvent(name);
			if(GoogleAnalyticsV3.instance != null)GoogleAnalyticsV3.instance.LogScreen(name);
			Analytics.Flurry.Instance.LogEvent(name);
		}
	}

	void LogLevel(bool start){
		if(!Application.isEditor){
			string pre = "level:" + SceneName;
			string postfix = start?":Start":":Complete";
			string name = pre + postfix;
			// GameAnalytics gets a progression status with "level" and the scene name, not the
			// joined string the other services get.
			GameAnalytics.NewProgressionEvent(start?GAProgressionStatus.Start:GAProgressionStatus.Complete,"level",SceneName);
			Amplitude.Instance.logEvent(name);
			if(GoogleAnalyticsV3.instance != null)GoogleAnalyticsV3.instance.LogScreen(name);
			Analytics.Flurry.Instance.LogEvent(name);
			// The Flurry timed event is keyed by the prefix alone, so the start and complete calls
			// refer to the same event.
			if(start)Analytics.Flurry.Instance.BeginLogEvent(pre);
			else Analytics.Flurry.Instance.EndLogEvent(pre);
		}
	}

	void OnLevelCompleted(){
		LogLevel(false);
	}

	void OnCharacterDied(){
	}

	void OnCharacterCatchedSoul(){
	}

	void OnDisable(){
		if(track){
			// Levels log their end from OnLevelCompleted, not here.
			if(isLevel){
				currentProgressSaver.onLevelCompleted -= OnLevelCompleted;
				foreach(var c in currentProgressSaver.characters){
					var died = c.GetComponent<DiedEvent>();
					died.onDied -= OnCharacterDied;
					var sc = c.GetComponent<SoulCatcher>();
					sc.onLightCatched -= OnCharacterCatchedSoul;
				}
			}
			else LogScene(false);
		}
	}

#endregion
}
