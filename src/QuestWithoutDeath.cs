/*
 * Quest that counts levels finished with no deaths. Each such level adds 1, the target equals the
 * quest level, and the reward is 100 coins plus 25 per level above 1, so level 2 pays 125.
 */
using System;
using SmartLocalization;

public class QuestWithoutDeath : Quest
{
    public const string KEY = "Quest_Without_Death";

    const int FIRST_TARGET_AMOUNT = 1;
    const int FIRST_REWARD = 100;

    public override string Key()
    {
        return QuestWithoutDeath.KEY;
    }

    protected override void IncreaseData(Progress progress)
    {
        currentAmount += (progress.countOfDeath == 0)? 1 : 0;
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
        return LanguageManager.Instance.GetTextValue("UI_DIALOG_QUESTS_LEVELS_TITLE");
    }
}
