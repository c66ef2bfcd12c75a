/*
 * Shows up to three stars for a scene, based on the share of lights caught in its saved progress.
 */
using UnityEngine;
using HeavyDutyInspector;

public class LevelStars : MonoBehaviour
{
    public bool currentScene;

    [HideConditional(true, "currentScene", false)]
    public string sceneName;

    [ReorderableArray]
    public GameObject[] stars;

    public void Show()
    {
        Progress progress;

        if (currentScene)
        {
            progress = ProgressSaver.Load(Application.loadedLevelName);
        }
        else
        {
            progress = ProgressSaver.Load(sceneName);
        }

        if (stars.Length != 3)
        {
            gameObject.LogError("Is not 3 stars");
        }

        // Example: 7 of 10 lights gives 0.7 and lights the first two stars; a total of 0 or less
        // gives 0 and no stars.
        float caughtShare = progress.totalCountOfLights <= 0 ? 0 : (float)progress.bestCountOfCatchedLights / progress.totalCountOfLights;
        stars[0].SetActive(caughtShare >= 0.3f);
        stars[1].SetActive(caughtShare >= 0.5f);
        stars[2].SetActive(caughtShare >= 1f);
    }
}
