/*
 * Submits the saved chapter score to a leaderboard and animates the player's rank into the rank
 * text animators. On enable, the leaderboard id comes from the previous scene's transfer data.
 * Refresh then submits if the service is connected, or hides this object otherwise. The submit
 * result arrives through ActionScoreSubmitted, which is subscribed only while enabled, and drives
 * the animator's achieved or fail trigger. ShowUI opens the leaderboard, connecting first and
 * finishing in OnPlayerConnected when needed.
 */
using UnityEngine;

public class LeaderboardShower : SceneDataGetterPrevSceneName
{
    public TextNumberAnimator[] rank;

    public UM_TimeSpan timeSpan = UM_TimeSpan.ALL_TIME;
    public UM_CollectionType collectionType = UM_CollectionType.GLOBAL;

    public bool submit = true;

    private string leaderboardId;

    protected override void OnEnable()
    {
        base.OnEnable();
        UM_GameServiceManager.ActionScoreSubmitted += HandleActionScoreSubmitted;
        if (dataTransfer && dataTransfer.data.ContainsKey(SceneDataTransfer.LEADERBOARD_ID))
        {
            // If the transfer data lacks the id, the value from an earlier enable is kept.
            leaderboardId = dataTransfer.data[SceneDataTransfer.LEADERBOARD_ID];
        }
        if (leaderboardId == null || leaderboardId.Length == 0)
        {
            gameObject.LogError("leaderboardId isn't valid");
        }
        Refresh();
    }

    public void Refresh()
    {
        if (UM_GameServiceManager.Instance.IsConnected)
        {
            PostData();
        }
        else {
            gameObject.SetActive(false);
        }
    }

    void OnDisable()
    {
        UM_GameServiceManager.ActionScoreSubmitted -= HandleActionScoreSubmitted;
    }

    void PostData()
    {
        if (submit)
        {
            long score = (long)ChapterUtils.LoadChapterScore(gameObject, leaderboardId);
            gameObject.Log("Post score: " + score);
            // The score is truncated to a whole number and scaled by 100 before submission, so a
            // saved 12.7 is sent as 1200.
            UM_GameServiceManager.Instance.SubmitScore(leaderboardId, score * 100);
        }
    }

    void HandleActionScoreSubmitted(UM_LeaderboardResult res)
    {
        gameObject.Log("HandleActionScoreSubmitted");
        Animator animator = GetComponent<Animator>();

        if (res.IsSucceeded == true)
        {
            UM_Score score = res.Leaderboard.GetCurrentPlayerScore(timeSpan, collectionType);
            gameObject.Log("" + score.Rank);
            foreach (var rankObj in rank)
            {
                // The shown rank is the service's rank plus one, so a reported 4 is displayed as
                // 5.
                rankObj.Animate(score.Rank + 1);
            }
            if (animator)
            {
                animator.SetTrigger("achieved");
            }
        }
        else
        {
            gameObject.LogError("Submit error code:" + res.Error.Code);
            gameObject.LogError("Submit error description:" + res.Error.Description);
            // On a failed submit, falls back to a player score already loaded on the service's
            // leaderboard. Only if none is available are the texts cleared and fail triggered.
            UM_Leaderboard board = UM_GameServiceManager.Instance.GetLeaderboard(leaderboardId);
            if (board.CurrentPlayerScoreLoaded && board.IsValid)
            {
                UM_Score score = board.GetCurrentPlayerScore(timeSpan, collectionType);
                gameObject.Log("" + score.Rank);
                foreach (var rankObj in rank)
                {
                    rankObj.Animate(score.Rank + 1);
                }
                if (animator)
                {
                    animator.SetTrigger("achieved");
                }
            }
            else
            {
                if (animator)
                {
                    animator.SetTrigger("fail");
                }
                foreach (var rankObj in rank)
                {
                    rankObj.GetComponent<UnityEngine.UI.Text>().text = string.Empty;
                }
            }
        }

    }

    public void ShowUI()
    {
        if (UM_GameServiceManager.Instance.IsConnected)
        {
            UM_GameServiceManager.Instance.ShowLeaderBoardUI(leaderboardId);
        }
        else
        {
            UM_GameServiceManager.Instance.Connect();
            // Removing the handler before adding it keeps a single subscription when the button is
            // pressed repeatedly before the connection completes.
            UM_GameServiceManager.OnPlayerConnected -= OnPlayerConnected;
            UM_GameServiceManager.OnPlayerConnected += OnPlayerConnected;
        }
    }

    void OnPlayerConnected()
    {
        // Unsubscribes first so the handler runs once per ShowUI request.
        UM_GameServiceManager.OnPlayerConnected -= OnPlayerConnected;
        PostData();
        UM_GameServiceManager.Instance.ShowLeaderBoardUI(leaderboardId);
    }

    void OnDestroy()
    {
        UM_GameServiceManager.OnPlayerConnected -= OnPlayerConnected;
    }
}
