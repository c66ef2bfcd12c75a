/*
 * Animates one quest row. The label and fill bar ease toward target values that QuestManager
 * writes into the public fields. onQuestCompletedAnimationDone fires once, when the count reaches
 * maxCount. Its buttons forward the reward claim and the reward texts to QuestManager by
 * questIndex.
 */
using UnityEngine;
using UnityEngine.UI;
using SmartLocalization;

public class QuestActor : MonoBehaviour
{
    [Space]
    public Text text;
    public string divider = "/";
    public Image progress;
    [Space]
    public float smooth = 2f;

    public UnityEngine.Events.UnityEvent onQuestCompletedAnimationDone;

    [Space]
    public QuestManager questManager;
    public int questIndex;

    [HideInInspector]
    public float targetFillAmount;
    [HideInInspector]
    public float count;
    [HideInInspector]
    public int maxCount;
    [HideInInspector]
    public int targetCount;
    [HideInInspector]
    public string title;

    bool isSecondUpdate;
    bool onQuestCompletedInvoked;

    private void Update()
    {
        if (isSecondUpdate)
        {
            // Unscaled time keeps the animation running while Time.timeScale is 0. With smooth 2
            // and a 0.02 s frame, count covers 4% of the remaining gap each frame.
            count = Mathf.Lerp(count, targetCount, Time.unscaledDeltaTime * smooth);
            // title is a format string whose {0} receives the rounded count and maxCount joined by
            // divider, for example 3/6.
            text.text = string.Format(title, string.Empty + Mathf.RoundToInt(count) + divider + maxCount);

            progress.fillAmount = Mathf.Lerp(progress.fillAmount, targetFillAmount, Time.unscaledDeltaTime * smooth);

            // Lerp only approaches its target, so a 0.01 margin is allowed. The maxCount > 0 check
            // keeps an empty quest from firing, and the flag limits the event to once.
            if (count >= maxCount - 0.01f && maxCount > 0 && onQuestCompletedAnimationDone != null && !onQuestCompletedInvoked)
            {
                onQuestCompletedAnimationDone.Invoke();

                onQuestCompletedInvoked = true;
            }
        }

        isSecondUpdate = true;
    }

    public void GetReward()
    {
        questManager.GetReward(questIndex);
    }

    public void SetButtonGetRewardText(Text text)
    {
        text.text = string.Format(LanguageManager.Instance.GetTextValue("UI_DIALOG_QUESTS_GET_REWARD"), questManager.GetActiveQuests()[questIndex].CalculateReward());
    }

    public void SetReceivedRewardText(Text text)
    {
        text.text = string.Format(LanguageManager.Instance.GetTextValue("UI_DIALOG_RECEIVED_COINS"), questManager.GetActiveQuests()[questIndex].CalculateReward());
    }
}
