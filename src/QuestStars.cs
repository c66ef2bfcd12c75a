/*
 * Quest that counts stars earned in finished levels. The target is 3 per quest level, 6 at level
 * 2, and the reward is 100 coins plus 25 per level above 1.
 */
using System;
using UnityEngine;
using SmartLocalization;

public class QuestStars : Quest
{
    public const string KEY = "Quest_Stars";

    const int FIRST_TARGET_AMOUNT = 3;
    const int FIRST_REWARD = 100;

    public override string Key()
    {
        return QuestStars.KEY;
    }

    protected override void IncreaseData(Progress progress)
    {
        currentAmount += progress.CountOfStars();
    }

    protected override int CalculateTargetAmount()
    {
        return FIRST_TARGET_AMOUNT * CurrentLevel;
    }

    public override int CalculateReward()
    {
        return FIRST_REWARD + 25 * (CurrentLevel - 1);
    }

    public override string GetTitle()
    {
        return LanguageManager.Instance.GetTextValue("UI_DIALOG_QUESTS_STARS_TITLE");
    }
}
