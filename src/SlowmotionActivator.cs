/*
 * Enables the slow-motion skill for its first use. Setup marks the skill available, starts its
 * tutorial for firstTimeDuration, grants firstTimeCount charges and refreshes its UI. It uses the
 * SkillSlowmotion that Awake found.
 */
using UnityEngine;

public class SlowmotionActivator : MonoBehaviour
{
    SkillSlowmotion slowmotion;
    public int firstTimeCount = 3;
    public float firstTimeDuration = 5;

    void Awake()
    {
        slowmotion = FindObjectOfType<SkillSlowmotion>();

        if (slowmotion == null)
        {
            gameObject.LogError("speedUp is null");
        }
    }

    public void Setup()
    {
        SkillSlowmotion.SetAvailable(true);
        slowmotion.ActivateTutorial(firstTimeDuration);
        slowmotion.Count = firstTimeCount;
        slowmotion.UpdateUI();
    }
}
