using UnityEngine;

/// <summary>
/// Counts the player's deeds across sessions in PlayerPrefs and reports each achievement's progress,
/// as a percentage of its target, to the game service.
/// </summary>
public class AchievementCounterManager : SingletonPrefab<AchievementCounterManager>
{
    private const string COUNT_TRAINING = "ACHIEVEMENT_COUNT_TRAINING";
    private const string COUNT_KILLED_ENEMIES = "ACHIEVEMENT_COUNT_KILLED_ENEMIES";
    private const string COUNT_KILLED_VIP = "ACHIEVEMENT_COUNT_KILLED_VIP";
    private const string COUNT_SAVED_HOSTAGES = "ACHIEVEMENT_COUNT_SAVED_HOSTAGES";
    private const string COUNT_BOMBS = "ACHIEVEMENT_COUNT_BOMBS";
    private const string COUNT_FULL_LIFE = "ACHIEVEMENT_COUNT_FULL_LIFE";
    private const string COUNT_BOUGHT_ITEMS = "ACHIEVEMENT_COUNT_BOUGHT_ITEMS";

    // Each achievement: the counter it follows and the count that completes it.
    private static readonly (string counter, string id, int target)[] achievements =
    {
        (COUNT_TRAINING, GPGSIds.achievement_test0, 1),
        (Vars.COMPLETE_LEVEL_CAMPAGIN, GPGSIds.achievement_test1, 1),
        (Vars.COMPLETE_LEVEL_CAMPAGIN, GPGSIds.achievement_test2, 5),
        (COUNT_KILLED_ENEMIES, GPGSIds.achievement_test3, 100),
        (COUNT_KILLED_ENEMIES, GPGSIds.achievement_test4, 1000),
        (COUNT_KILLED_VIP, GPGSIds.achievement_test5, 5),
        (COUNT_SAVED_HOSTAGES, GPGSIds.achievement_test6, 10),
        (COUNT_SAVED_HOSTAGES, GPGSIds.achievement_test7, 50),
        (COUNT_BOMBS, GPGSIds.achievement_test8, 10),
        (COUNT_FULL_LIFE, GPGSIds.achievement_test9, 5),
        (COUNT_BOUGHT_ITEMS, GPGSIds.achievement_test10, 5)
    };

    public void OnCompleteTraining()
    {
        AddToCounter(COUNT_TRAINING, 1);
    }

    /// <summary>
    /// FinishWindow has already saved the campaign's completed count under
    /// Vars.COMPLETE_LEVEL_CAMPAGIN and passes that total, so it is reported as it is.
    /// </summary>
    public void OnCompleteCampaginLevel(int completeLevelCount)
    {
        ReportCounter(Vars.COMPLETE_LEVEL_CAMPAGIN, completeLevelCount);
    }

    public void OnKillingEnemies(int count)
    {
        AddToCounter(COUNT_KILLED_ENEMIES, count);
    }

    public void OnKillingVIP(int count)
    {
        AddToCounter(COUNT_KILLED_VIP, count);
    }

    // Hostages and freed captive allies count together as rescues.
    public void OnSavingHostages(int count)
    {
        AddToCounter(COUNT_SAVED_HOSTAGES, count);
    }

    public void OnFinishBombPlantedDiffuse(int count)
    {
        AddToCounter(COUNT_BOMBS, count);
    }

    public void OnCompleteLevelFullLife()
    {
        AddToCounter(COUNT_FULL_LIFE, 1);
    }

    public void OnBuyInventoryItem(BaseItem item)
    {
        if (!item.IsFreeUnlockItem())
            AddToCounter(COUNT_BOUGHT_ITEMS, 1);
    }

    private void AddToCounter(string counter, int count)
    {
        if (count <= 0)
            return;

        int value = PlayerPrefsX.GetInt(counter, 0) + count;
        PlayerPrefsX.SetInt(counter, value);
        ReportCounter(counter, value);
    }

    private void ReportCounter(string counter, int value)
    {
        foreach (var achievement in achievements)
        {
            if (achievement.counter != counter)
                continue;

            string id = achievement.id;
            double percent = System.Math.Min(100.0, 100.0 * value / achievement.target);

            Social.ReportProgress(id, percent, success =>
            {
                if (!success)
                    Debug.Log("Achievement progress not reported: " + id);
            });
        }
    }
}
