/*
 * Sets up a level button named after its GameObject. It points the star displays and the scene
 * trigger at that name. It then reports through events whether the level is blocked by an
 * unfinished previous level, locked until a stored unlock time, or available. While the level is
 * time-locked, Update shows a countdown and fires onUnlock on the frame the lock runs out. Open
 * either shows a boosts dialog whose scene trigger is set to this level, or enters the scene
 * directly.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class Level : MonoBehaviour
{
    public UnityEngine.UI.Text levelName;
    public TextMesh levelNameMesh;
    public UnityEngine.UI.Text levelLockTimer;

    [Space]
    public Dialog boostsDialog;
    public SceneChangeTrigger boostsSceneChanger;

    [Space]
    public Level previousLevel;
    public StarShower[] stars;

    public UnityEngine.Events.UnityEvent onAvailable;
    public UnityEngine.Events.UnityEvent onLock;
    public UnityEngine.Events.UnityEvent onTimeLock;
    public UnityEngine.Events.UnityEvent onUnlock;

    DateTime unlockTime;
    bool wasLocked;

    void Awake()
    {
        string name = gameObject.name;

        ValidateUtils.Validate(gameObject, name);

        unlockTime = LevelLocker.GetUnlockTime(name);
        // Seeded here so that Update can detect the frame on which the time lock ends.
        wasLocked = IsLevelTimeLocked();

        foreach (StarShower star in stars)
        {
            star.levelName = name;

            star.enabled = true;
            star.Refresh();
        }

        if (levelName != null)
        {
            levelName.text = name;
        }

        if (levelNameMesh != null)
        {
            levelNameMesh.text = name;
        }

        SceneChangeTrigger trigger = GetComponent<SceneChangeTrigger>();
        if (trigger != null)
        {
            trigger.sceneName = name;
        }

        // The checks run in this order, so an unfinished previous level hides a time lock and only
        // one event fires.
        if (previousLevel != null && !previousLevel.IsDone())
        {
            if (onLock != null)
            {
                onLock.Invoke();
            }
        }
        else if (IsLevelTimeLocked())
        {
            if (onTimeLock != null)
            {
                onTimeLock.Invoke();
            }
        }
        else if (onAvailable != null)
        {
            onAvailable.Invoke();
        }
    }

    public void Open()
    {
        if (boostsDialog != null)
        {
            string name = gameObject.name;

            if (boostsSceneChanger != null)
            {
                boostsSceneChanger.sceneName = name;
            }

            boostsDialog.Open();
        }
        else
        {
            SceneChangeTrigger trigger = GetComponent<SceneChangeTrigger>();
            if (trigger != null)
            {
                trigger.Enter();
            }
            else
            {
                string message = "Can't open scene no assigned SceneChangeTrigger";
                gameObject.LogError(message);
                SuperAnalytics.AnalyticsLogError(gameObject, message);
            }
        }
    }

    void OnValidate()
    {
        Awake();
    }

    private bool IsLevelTimeLocked()
    {
        return DateTime.Now < unlockTime;
    }

    void Update()
    {
        if (levelLockTimer != null)
        {
            if (IsLevelTimeLocked())
            {
                levelLockTimer.gameObject.SetActive(true);

                TimeSpan diff = unlockTime - DateTime.Now;
                levelLockTimer.text = TextUtils.BonuesLevelLockTimer(diff);
            }
            else
            {
                // wasLocked is true only on the first unlocked frame after a locked one, so the
                // timer hides and onUnlock fires once.
                if (wasLocked)
                {
                    levelLockTimer.gameObject.SetActive(false);

                    if (onUnlock != null)
                    {
                        onUnlock.Invoke();
                    }
                }
            }

            // Tracked only while a timer label exists; without one, Update does nothing.
            wasLocked = IsLevelTimeLocked();
        }
    }

    public bool IsDone()
    {
        Progress progress = ProgressSaver.Load(gameObject.name);
        return progress.Done();
    }
}
