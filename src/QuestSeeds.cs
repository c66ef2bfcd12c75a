/*
 * Quest that counts collected lights. The target is 5 per quest level and the reward grows by 25
 * coins per level, so level 3 needs 15 and pays 150.
 */
using System;
using SmartLocalization;

public class QuestSeeds : Quest
{    
    public const string KEY = "Quest_Seeds";

    const int FIRST_TARGET_AMOUNT = 5;
    const int FIRST_REWARD = 100;

    public override string Key()
    {
        return QuestSeeds.KEY;
    }

    protected override void IncreaseData(Progress progress)
    {
        // Adds every light caught in the finished level, so a single level can cover several
        // units.
        currentAmount += progress.countOfCatchedLights;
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
        return LanguageManager.Instance.GetTextValue("UI_DIALOG_QUESTS_SEEDS_TITLE");
    }
}
