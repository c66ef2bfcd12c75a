/*
 * Builds one trophy icon per trophy of the scene held in sceneName, under a horizontal layout, and
 * reveals them one at a time after delays. Init loads the scene's trophy group, counts earned
 * trophies, creates an icon from the prefab for each trophy, and can send analytics. When the
 * scene has no trophy data, Init reuses any TrophyVisualizer children already present. ShowNext
 * schedules itself through Invoke until every icon has been shown.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent (typeof (HorizontalLayoutGroup))]
[RequireComponent (typeof (RectTransform))]
public class TrophyGroupVisualizer : SceneDataGetterPrevSceneName
{
    public bool autoInit = true;
    public bool animate = true;
    public GameObject trophyVisualizer;

    public float showFirstDelay;
    public float showNextDelay;

    /// <summary>
    /// Index of the next icon to reveal, advanced by ShowNext.
    /// </summary>
    int currentShowIndex;
    /// <summary>
    /// Once this is set, later Init calls skip the loading and creation block.
    /// </summary>
    TrophyGroupData trophyGroup;
    int gotTrophyAmount;

    public bool forceReloadingData;

    public bool sendAnalytics;

    /// <summary>
    /// Icons in reveal order.
    /// </summary>
    List<TrophyVisualizer> trophyVisualizers = new List<TrophyVisualizer>();

    protected override void OnEnable()
    {
        // The base OnEnable runs before Init reads sceneName.
        base.OnEnable();

        if (autoInit)
        {
            Init();
        }
    }

    void StartCoroutineShowNext(float delay)
    {
        // Despite the method name, this uses Invoke by method name, which waits in scaled game
        // time.
        Invoke("ShowNext", delay);
    }

    public void Init()
    {
        trophyVisualizers.Clear();

        // Loading needs a non-empty scene name.
        if (sceneName != null && sceneName.Length > 0 && trophyGroup == null)
        {
            // forceReloadingData rereads the resource and rebinds saved progress to every trophy.
            trophyGroup = TrophyGroupData.Load(sceneName, forceReloadingData);
            if (trophyGroup != null)
            {
                gotTrophyAmount = 0;

                foreach (TrophyData data in trophyGroup.trophies)
                {
                    if (data.Catched())
                    {
                        gotTrophyAmount++;
                    }

                    // The prefab is parented after instantiation, so its scale is reset to one and
                    // its z is zeroed to keep it in the canvas plane.
                    GameObject trophyObject = Instantiate(trophyVisualizer);
                    trophyObject.transform.SetParent(transform);
                    trophyObject.transform.localScale = Vector3.one;

                    RectTransform rectTransform = trophyObject.GetComponent<RectTransform>();
                    rectTransform.localPosition = new Vector3(rectTransform.localPosition.x, rectTransform.localPosition.y, 0);

                    // The prefab must have a TrophyVisualizer on itself or on a child.
                    TrophyVisualizer visualizer = trophyObject.GetComponentInChildren<TrophyVisualizer>();
                    visualizer.animate = animate;
                    visualizer.ProvideData(data);
                    trophyVisualizers.Add(visualizer);
                }

                if (sendAnalytics)
                {
                    CollectAnalytics();
                }
            }
            else
            {
                foreach (TrophyVisualizer visualizer in GetComponentsInChildren<TrophyVisualizer>())
                {
                    trophyVisualizers.Add(visualizer);
                }
            }
        }

        // Revealing starts only when at least one icon exists.
        if (trophyVisualizers.Count > 0)
        {
            StartCoroutineShowNext(showFirstDelay);
        }
    }

    private void CollectAnalytics()
    {
        // Two dictionaries carry the same values, one as objects and one as strings.
        Dictionary<string, object> analyticsInParameters = new Dictionary<string, object>()
        {
            { "Trophy Count", trophyGroup.trophies.Count},
            { "Got Trophy Amount", gotTrophyAmount},
        };

        Dictionary<string, string> analyticsOutParameters = new Dictionary<string, string>()
        {
            { "Trophy Count", trophyGroup.trophies.Count.ToString()},
            { "Got Trophy Amount", gotTrophyAmount.ToString()},
        };
        
        foreach (TrophyData data in trophyGroup.trophies)
        {
			// A group must not hold two trophies of the same type, because Add rejects duplicate
			// keys. For example, "Trophy:Time" maps to "Catched".
			string key = "Trophy:" + TrophyData.TypeExtensions.ToDescriptionString(data.type);
			string value = data.Catched() ? "Catched" : "Missed";
            analyticsInParameters.Add(key, value);
            analyticsOutParameters.Add(key, value);
        }

        SuperAnalytics.AnalyticsLogEvent(gameObject, "OnGotTrophy", sceneName, 0, analyticsInParameters, analyticsOutParameters);
    }

    void ShowNext()
    {
        if (currentShowIndex < trophyVisualizers.Count)
        {
            // For example, with 3 icons, a first delay of 0.5 and a next delay of 0.3, icons
            // appear at 0.5, 0.8 and 1.1 seconds. A final call at 1.4 seconds does nothing.
            trophyVisualizers[currentShowIndex++].Show();

            StartCoroutineShowNext(showNextDelay);
        }
    }
}
