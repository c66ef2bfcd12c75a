/*
 * Counts app launches in PlayerPrefs, logs the count, initializes or activates Facebook and
 * connects in-app purchases. Every loadNextSceneAfterStart seconds it invokes first on the very
 * first launch and other on later ones.
 */
using UnityEngine;
using UnityEngine.UI;

public class Initializer : SuperAnalytics
{
    public const string COUNT_OF_GAME_STARTED = "START_COUNT";

    public Button.ButtonClickedEvent first;
    public Button.ButtonClickedEvent other;

    float startTime;

    int startCount;

    protected override void Start()
    {
        base.Start();

        startTime = Time.time;

        // This is read before the increment, so startCount counts earlier launches and is 0 on the
        // first one.
        startCount = CountOfGameStarted();
		OnMoreTimeGameStarted();

        AnalyticsLogEvent(USER, "CountOfStarts", startCount);

		ActivateFacebook();

		UM_InAppPurchaseManager.Client.Connect();
    }

    private void ActivateFacebook()
    {
		if (!Facebook.Unity.FB.IsInitialized)
        {
			Facebook.Unity.FB.Init(OnInitComplete);
        }
        else
        {
			Facebook.Unity.FB.ActivateApp();
            AnalyticsLogEvent(USER, "Facebook:Activation:Complete", 0);
        }
    }

    /// <summary>
    /// Once init finishes, calling ActivateFacebook again takes the activation branch.
    /// </summary>
    void OnInitComplete()
    {
        AnalyticsLogEvent(USER, "Facebook:Init:Complete", 0);
        ActivateFacebook();
    }

    public void Check()
    {
        if(startCount == 0)
        {
            first.Invoke();
        }
        else
        {
            other.Invoke();
        }
    }

    public float loadNextSceneAfterStart = 7f;
    void Update()
    {
        // startTime is reset here, so Check repeats at 7, 14, 21 seconds with the default.
        if(Time.time - startTime >= loadNextSceneAfterStart)
        {
            startTime = Time.time;
            Check();
        }
    }

    private static void OnMoreTimeGameStarted()
    {
        PlayerPrefs.SetInt(COUNT_OF_GAME_STARTED, CountOfGameStarted() + 1);
    }

    public static int CountOfGameStarted()
    {
        return PlayerPrefs.GetInt(COUNT_OF_GAME_STARTED, 0);
    }
}
