/*
 * Public parameterless methods that open the game service's achievements or leaderboards screens.
 */
using UnityEngine;

public class GooglePlayShowUtils : MonoBehaviour
{
    public void ShowAchievements()
    {
        UM_GameServiceManager.Instance.ShowAchievementsUI();

    }

    public void ShowLeaderboards()
    {
        UM_GameServiceManager.Instance.ShowLeaderBoardsUI();
    }
}
