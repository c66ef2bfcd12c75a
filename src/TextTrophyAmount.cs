/*
 * Counts the trophies earned against the total across one chapter's scenes, or across all
 * chapters, and writes "got{divider}total" into the Text once on Start. It uses the cached trophy
 * map and loads each scene's saved progress.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class TextTrophyAmount : MonoBehaviour
{
    public string divider;

    Text text;

    int totalAmount;
    int gotAmount;

    public bool showAll;

    public LeaderboardId chapter;

    protected virtual void Start ()
    {
        text = GetComponent<Text>();

        Dictionary<string, TrophyGroupData> trophyGroups = TrophyGroupData.Load();
        string[] sceneNames;
        if (showAll)
        {
            sceneNames = ChapterUtils.LoadAllChaptersSceneNames();
        }
        else
        {
            sceneNames = ChapterUtils.LoadChapterSceneNames(chapter.ToDescriptionString());
        }
        foreach (string sceneName in sceneNames)
        {
            // Scenes without a trophy entry are skipped and add nothing to the total.
            if (trophyGroups.ContainsKey(sceneName))
            {
                TrophyGroupData trophyGroup = trophyGroups[sceneName];
                totalAmount += trophyGroup.trophies.Count;

                Progress progress = ProgressSaver.Load(sceneName);

                foreach (TrophyData trophyData in trophyGroup.trophies)
                {
                    // The freshly loaded progress replaces the progress attached when the map was
                    // cached, so the count follows current saves.
                    trophyData.ProvideProgress(progress);
                    if (trophyData.Catched())
                    {
                        gotAmount++;
                    }
                }
            }
        }

        // For example, 5 earned, divider "/" and 12 total gives "5/12".
        text.text = string.Empty + gotAmount + divider + totalAmount;
    }
}
