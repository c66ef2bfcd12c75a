/*
 * Keeps the shared set of quests and the list of active ones, and drives the QuestActor rows that
 * show them. A static constructor rebuilds one instance per quest type from JSON stored in
 * PlayerPrefs. GetActiveQuests lazily turns a comma-separated list of quest keys into those shared
 * instances. Init snaps each row to the current amounts. LevelDone, reached through CheckLevelData
 * after a completed level, feeds that level's Progress to every active quest, and UpdateUI then
 * sets new targets for the rows to ease toward.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Pathfinding.Serialization.JsonFx;

public class QuestManager : MonoBehaviour
{
    const string ACTIVE_QUESTS_KEY = "active_quests";
    const char QUEST_DIVIDER = ',';

    /// <summary>
    /// Static, so every QuestManager shares the same Quest objects.
    /// </summary>
    static Dictionary<string, Quest> questCollection;
    static string[] DEFAULT_ACTIVE_QUEST_KEYS;
    [HeavyDutyInspector.ReorderableArray(true)]
    public Image[] questImages;
    public Sprite starsTexture;
    public Sprite seedsTexture;
    public Sprite withoutDeath;
    [HeavyDutyInspector.ReorderableArray(true)]
    public QuestActor[] questActors;

    public UnityEngine.Events.UnityEvent onQuestCompleted;
    public UnityEngine.Events.UnityEvent onNoQuestCompleted;

    bool inited;
    List<Quest> activeQuests;

    static QuestManager()
    {
        // A missing entry falls back to the JSON of a new instance, so each quest type always has
        // an object.
        questCollection = new Dictionary<string, Quest>()
        {
            { QuestStars.KEY, JsonReader.Deserialize<QuestStars>(PlayerPrefs.GetString(QuestStars.KEY, JsonWriter.Serialize(new QuestStars()))) },
            { QuestSeeds.KEY, JsonReader.Deserialize<QuestSeeds>(PlayerPrefs.GetString(QuestSeeds.KEY, JsonWriter.Serialize(new QuestSeeds()))) },
            { QuestWithoutDeath.KEY, JsonReader.Deserialize<QuestWithoutDeath>(PlayerPrefs.GetString(QuestWithoutDeath.KEY, JsonWriter.Serialize(new QuestWithoutDeath()))) },
        };

        DEFAULT_ACTIVE_QUEST_KEYS = new string[]
        {
            QuestStars.KEY,
            QuestSeeds.KEY,
            QuestWithoutDeath.KEY,
        };
    }

    private void Awake()
    {
        Init();
    }

    public void CheckLevelData()
    {
        LevelDataTransfer transfer = FindObjectOfType<LevelDataTransfer>();
        if (transfer != null && transfer.Completed)
        {
            LevelDone(transfer.levelName);
        }
    }

    public void Init()
    {
        if (!inited)
        {
            int index = 0;
            // Quest i uses questImages[i] and questActors[i], so both arrays need at least as many
            // entries as there are active quests.
            foreach (Quest quest in GetActiveQuests())
            {
                if (quest is QuestStars)
                {
                    questImages[index].sprite = starsTexture;
                }
                if (quest is QuestSeeds)
                {
                    questImages[index].sprite = seedsTexture;
                }
                if (quest is QuestWithoutDeath)
                {
                    questImages[index].sprite = withoutDeath;
                }

                questActors[index].count = quest.CurrentAmount;
                questActors[index].maxCount = quest.TargetAmount;
                // Count and fill are set directly rather than as targets, so the rows show the
                // current values without easing. A target of zero gives an empty bar.
                questActors[index].progress.fillAmount = quest.TargetAmount == 0 ? 0f : (float)quest.CurrentAmount / quest.TargetAmount;
                questActors[index].targetCount = quest.CurrentAmount;
                questActors[index].title = quest.GetTitle();
                questActors[index].targetFillAmount = questActors[index].progress.fillAmount;
                
                index++;
            }
        }

        inited = true;
    }

    private string GenerateActiveQuestsData(List<Quest> quests)
    {
        string data = string.Empty;
        foreach (Quest quest in quests)
        {
            data += quest.Key() + QUEST_DIVIDER;
        }

        // Drops the trailing comma: three quests give Quest_Stars,Quest_Seeds,Quest_Without_Death.
        // An empty list makes Remove throw.
        data = data.Remove(data.Length - 1);

        return data;
    }

    private List<Quest> ParseQuests(string data)
    {
        List<Quest> quests = new List<Quest>();
        string[] keys = data.Split(new char[] { QUEST_DIVIDER });
        foreach (string key in keys)
        {
            gameObject.Log(key);
            // A key that is not in questCollection throws KeyNotFoundException.
            quests.Add(questCollection[key]);
        }

        return quests;
    }

    public List<Quest> GetActiveQuests()
    {
        if (activeQuests == null)
        {
            string activeQuestsData = PlayerPrefs.GetString(ACTIVE_QUESTS_KEY, null);
            // With no stored list, the default keys are used and each quest loads its saved values
            // first. The list is then built as a string and parsed like a stored one.
            if (string.IsNullOrEmpty(activeQuestsData))
            {
                List<Quest> quests = new List<Quest>();
                foreach (string key in DEFAULT_ACTIVE_QUEST_KEYS)
                {
                    questCollection[key].Load();
                    quests.Add(questCollection[key]);
                }
                activeQuestsData = GenerateActiveQuestsData(quests);
            }
            activeQuests = ParseQuests(activeQuestsData);
        }

        return activeQuests;
    }

    void LevelDone(string levelName)
    {
        Progress progress = ProgressSaver.Load(levelName);

        bool completed = false;

        // Init runs before the quests change, so if it has not run yet the rows start from the
        // amounts before this level.
        Init();

        foreach (Quest quest in GetActiveQuests())
        {
            // Every quest is updated: completed is evaluated after the call, so no quest is
            // skipped once one is done.
            quest.OnLevelDone(progress);
            completed = completed || quest.IsCompleted;
        }

        UpdateUI();

        if (completed)
        {
            if (onQuestCompleted != null)
            {
                onQuestCompleted.Invoke();
            }
        }
        else
        {
            if (onNoQuestCompleted != null)
            {
                onNoQuestCompleted.Invoke();
            }
        }
    }

    void UpdateUI()
    {
        int index = 0;
        foreach (Quest quest in GetActiveQuests())
        {
            if (quest.IsCompleted)
            {
                // A completed quest shows a full bar and counts up to the old maximum before
                // maxCount switches to the new target.
                questActors[index].targetFillAmount = 1;
                questActors[index].targetCount = questActors[index].maxCount;
            }
            else
            {
                // Not completed means the amount is below the target; 2 of 6 gives a fill of 0.33.
                questActors[index].targetFillAmount = (float)quest.CurrentAmount / quest.TargetAmount;
                questActors[index].targetCount = quest.CurrentAmount;
            }
            questActors[index].maxCount = quest.TargetAmount;
            index++;
        }
    }

    public void GetReward(int questIndex)
    {
        GetActiveQuests()[questIndex].GetReward();
        Init();
        UpdateUI();
    }
}
