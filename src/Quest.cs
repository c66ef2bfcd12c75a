/*
 * Base for repeating quests that count progress from finished levels and pay coins when a target
 * is reached. After the reward the quest level rises and a larger target is set. Subclasses supply
 * the key, title, reward, target formula, and how a level's Progress adds to the amount. The three
 * values persist in PlayerPrefs under prefixes joined with Key().
 */
using System;
using UnityEngine;
using SmartLocalization;

[Serializable]
public abstract class Quest
{
    const string LEVEL_KEY = "level_";
    const string CURRENT_AMOUNT_KEY = "currentAmount_";
    const string TARGET_AMOUNT_KEY = "targetAmount_";

    public int CurrentLevel
    {
        get { return currentLevel; }
    }

    public int CurrentAmount
    {
        get { return currentAmount; }
    }

    public int TargetAmount
    {
        get { return targetAmount; }
    }

    public bool IsCompleted
    {
        get { return currentAmount >= targetAmount; }
    }

    public abstract string Key();
    public abstract string GetTitle();

    protected abstract void IncreaseData(Progress progress);
    public abstract int CalculateReward();
    protected abstract int CalculateTargetAmount();

    protected int currentLevel = QUEST_DEFAULT_LEVEL;
    protected int currentAmount;
    protected int targetAmount;

    protected const int QUEST_DEFAULT_LEVEL = 1;

    public virtual void OnLevelDone(Progress progress)
    {
        IncreaseData(progress);
        Save();
    }

    public virtual void GetReward()
    {
        if (IsCompleted)
        {
            // The reward uses the level before it increments: at level 1 a quest paying 100 plus
            // 25 per level pays 100, and the next target uses level 2.
            Wallet.AddCoins(CalculateReward());
            currentLevel++;
            
            currentAmount = 0;
            targetAmount = CalculateTargetAmount();

            Save();
        }
    }

    public virtual void Load()
    {
        // The level must load first, because the default target is computed from CurrentLevel.
        currentLevel = PlayerPrefs.GetInt(LEVEL_KEY + Key(), QUEST_DEFAULT_LEVEL);
        currentAmount = PlayerPrefs.GetInt(CURRENT_AMOUNT_KEY + Key(), 0);
        targetAmount = PlayerPrefs.GetInt(TARGET_AMOUNT_KEY + Key(), CalculateTargetAmount());
    }

    protected virtual void Save()
    {
        PlayerPrefs.SetInt(LEVEL_KEY + Key(), CurrentLevel);
        PlayerPrefs.SetInt(CURRENT_AMOUNT_KEY + Key(), CurrentAmount);
        PlayerPrefs.SetInt(TARGET_AMOUNT_KEY + Key(), TargetAmount);
    }
}
