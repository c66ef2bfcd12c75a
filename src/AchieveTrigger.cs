/*
 * Extends the collision-driven animation trigger so that, when it fires while the game service is
 * connected, it also reports an achievement keyed by achieveKey. OnDetect gates firing on the
 * connection and, with achieveOnce, on a single firing. ExecuteAnimation runs the base animation,
 * then unlocks, increments or sets progress and stores progress in PlayerPrefs. Awake only logs
 * setup problems and, if login is set, asks the service to connect.
 */
using UnityEngine;

public class AchieveTrigger : AnimationTrigger {
    public enum AchieveType { Unlock, IncrementProgress, SetProgress}
    [Space]
    public bool login;
    public string achieveKey;
    public AchieveType achieveType;
    /// <summary>
    /// Set on the first accepted contact, before the animation starts, so with achieveOnce every
    /// later contact returns early.
    /// </summary>
    private bool wasAchived;

    [Range(0, 100)]
    public float progress = 100;

    public bool achieveOnce = true;

	protected override void Awake () {
		base.Awake();

        bool isInvisibility = GetComponent<SceneChangeTrigger>() != null;
        if (isInvisibility)
        {
			gameObject.LogError("Invisible Achievement. Don't put achievement with SceneChangeTrigger");
        }

        if (achieveKey == null || achieveKey.Length == 0)
        {
			gameObject.LogError("AchiveKey is empty");
        }

        if (login)
        {
            UM_GameServiceManager.Instance.Connect();
        }
	}

    protected override void OnDetect(GameObject gObject)
    {
        if (!UM_GameServiceManager.Instance.IsConnected)
        {
            return;
        }

        if (achieveOnce && wasAchived)
        {
            return;
        }

        wasAchived = true;

        base.OnDetect(gObject);

    }

    protected override void ExecuteAnimation()
    {
        base.ExecuteAnimation();
        if (UM_GameServiceManager.Instance.IsConnected)
        {
            if (achieveType == AchieveType.Unlock)
            {
                UM_GameServiceManager.Instance.UnlockAchievement(achieveKey);
            }
            if (achieveType == AchieveType.IncrementProgress)
            {
                UM_GameServiceManager.Instance.IncrementAchievement(achieveKey, progress);
            }
            if (achieveType == AchieveType.SetProgress)
            {
                // SetProgress only moves progress up: for progress 100 and a stored 40, 60 is
                // added; if the service already reports 100 or more, nothing is sent.
                float needToIncrement = progress - UM_GameServiceManager.Instance.GetAchievementProgress(achieveKey);
                if (needToIncrement > 0)
                {
					gameObject.Log("Increment on " + needToIncrement);
                    UM_GameServiceManager.Instance.IncrementAchievement(achieveKey, needToIncrement);
                }
            }

            PlayerPrefs.SetFloat(achieveKey, progress);
        }
    }
}
