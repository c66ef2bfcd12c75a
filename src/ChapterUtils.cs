/*
 * Maps the three chapter leaderboard ids to fixed, ordered lists of level scene names, and sums
 * the saved best scores over those scenes. Trophy counters and score totals use these lists to
 * decide which saved progress entries belong to a chapter. Chapter 3 maps to an empty list, so it
 * adds no scenes and scores 0.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class ChapterUtils
{
	public static float LoadAllChaptersScore(GameObject gameObject)
    {
        // Each chapter total is rounded on its own before the three are added together.
        return LoadChapterScore(gameObject, LeaderboardId.Chapter1.ToDescriptionString())
            + LoadChapterScore(gameObject, LeaderboardId.Chapter2.ToDescriptionString())
            + LoadChapterScore(gameObject, LeaderboardId.Chapter3.ToDescriptionString());
    }

    public static float LoadChapterScore(GameObject gameObject, string leaderboardId)
    {
        float chapterScore = 0f;

        // leaderboardId must be one of the three chapter ids. For any other id the list is null.
        string[] sceneNames = LoadChapterSceneNames(leaderboardId);

        foreach (string sceneName in sceneNames)
        {
            // Each scene is validated before its saved progress is read.
            ValidateUtils.Validate(gameObject, sceneName);

            Progress progress = ProgressSaver.Load(sceneName);
            chapterScore += progress.bestScore;
        }

        // Rounding is applied once to the chapter sum. For example, 10.4 + 20.3 = 30.7 becomes 31,
        // so the float returned is always a whole number.
        chapterScore = Mathf.RoundToInt(chapterScore);

        return chapterScore;
    }

    public static string[] LoadAllChaptersSceneNames()
    {
        List<string> sceneNameList = new List<string>();

        // The combined list keeps chapter order: chapter 1 scenes first, then chapter 2, then
        // chapter 3.
        sceneNameList.AddRange(LoadChapterSceneNames(LeaderboardId.Chapter1.ToDescriptionString()));
        sceneNameList.AddRange(LoadChapterSceneNames(LeaderboardId.Chapter2.ToDescriptionString()));
        sceneNameList.AddRange(LoadChapterSceneNames(LeaderboardId.Chapter3.ToDescriptionString()));

        return sceneNameList.ToArray();
    }

    public static string[] LoadChapterSceneNames(string leaderboardId)
    {
        // Ids are matched by their description strings with an exact, case-sensitive comparison.
        if(LeaderboardId.Chapter1.ToDescriptionString().Equals(leaderboardId))
        {
            return new string[]
            {
                "Born",
                "Begin",
                "New World",
                "My Way",
                "Be Stronger",
                "Survive",
                "Freliora",
                "Underground",
                "Monsters",
                "Enora",
                "Lorsaya",
                "Friend",
                "Dark",
                "Church",
                "Pirelius",
                "Shadal",
                "Sora",
                "Minefield",
                "Rotanis",
                "Bahamut",
            };
        }
        else if(LeaderboardId.Chapter2.ToDescriptionString().Equals(leaderboardId))
        {
            return new string[]
            {
                "Help",
                "Running",
                "Surprise",
                "Argda",
                "Fall",
                "Trap",
                "Rain",
                "Fanan",
                "Sump",
                "Tomb",
                "Caverna",
                "Gotcha",
                "Garbage",
                "Furra",
                "Question",
                "Gunan",
                "Sky",
                "Journey",
                "God",
                "Serrougth",
                "Radonis",
                "Heart"
            };
        }
        else if(LeaderboardId.Chapter3.ToDescriptionString().Equals(leaderboardId))
        {
            return new string[]
            {};
        }

        // An unknown id gives null, which differs from the empty array returned for chapter 3.
        return null;
    }

    public static bool IsLevelFromChapter(string levelName, LeaderboardId chapterId)
    {
        // A linear search with an exact, case-sensitive match on the scene name.
        foreach (string name in LoadChapterSceneNames(chapterId.ToDescriptionString()))
        {
            if (name.Equals(levelName))
            {
                return true;
            }
        }
        return false;
    }
}
