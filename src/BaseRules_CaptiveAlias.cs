/*
 * Runs the captive-alias level mode in two stages: the player first frees captive aliases, then
 * brings aliases to a saving point until a target number is saved. OnStart reads the counts from
 * the current level and sets up the top menu. OnKillAI and UncapitiveAlias move the freeing count
 * forward through UpdateFreeingStage, and OnAliasSaving counts saved aliases and requests Finish
 * at the target. The fields are shared counters that these handlers change in turn, so OnStart
 * must run before any of them. OnFinish and OnGameOver wait for the manager's delay, then open the
 * result windows with rows from GetStatisticLevelModel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BaseRules_CaptiveAlias : BaseRules
{
    TopMenu_CaptiveAlias topMenu;
    LevelData_CaptiveAlias level;

    /// <summary>
    /// Holds the play time and the kill and save counts that feed the statistics rows and the final
    /// score.
    /// </summary>
    CounterLevel counterLevel;
    /// <summary>
    /// Every alias still alive, captive or free; once it drops below targetSavingAliases the target
    /// can no longer be met.
    /// </summary>
    int totalAliasOnMap;
    int targetSavingAliases;
    int savingAliases;
    /// <summary>
    /// Captives still alive; it falls when a captive is killed, so the freeing stage compares
    /// against the survivors only.
    /// </summary>
    int totalCapitiveAlias;
    int uncapitiveAlias;

    /// <summary>
    /// Set once every living captive is free; from then on OnUpdate refreshes the saved-alias
    /// display each frame.
    /// </summary>
    bool isAllAliasesUncapitive ;

    public override void OnStart()
    {
        topMenu = (TopMenu_CaptiveAlias)Singleton<GameplayManager>.Instance.TopMenu;
        level = (LevelData_CaptiveAlias)Singleton<GameplayManager>.Instance.CurrentLevel;

        totalCapitiveAlias = level.GetNPCs(TypeNPC.AliasCaptive).Count;
        uncapitiveAlias = 0;

        targetSavingAliases = level.targetAliases;
        savingAliases = 0;
        // Example: 3 captives and 2 free aliases give 5 on the map; with a target of 4, the second
        // alias death leaves 3 and ends the game.
        totalAliasOnMap = totalCapitiveAlias + level.GetNPCs(TypeNPC.Alias).Count;

        counterLevel = new CounterLevel();

        // The menu starts in its freeing display, showing 0 freed out of all captives.
        topMenu.UpdateInfo_State1(uncapitiveAlias, totalCapitiveAlias);
        // In campaign or survival play, the mission window opens only when the full description
        // is non-empty; otherwise play starts at once.
        if (LevelManager.GameType == GameType.Campagin || LevelManager.GameType == GameType.Survival)
        {
            var description = SingletonPrefab<LevelManager>.Instance.SelectedLevelStoreData.GetDescription(false);
            var fullDescription = SingletonPrefab<LevelManager>.Instance.SelectedLevelStoreData.GetDescription(true);
            if (!string.IsNullOrEmpty(fullDescription))
                Singleton<BaseUIController>.Instance.MissionInfoWindow.OpenWindow(description, fullDescription);
            else
                Singleton<GameplayManager>.Instance.ChangeGameState(GameState.Play);
        }
        else
            Singleton<GameplayManager>.Instance.ChangeGameState(GameState.Play);
    }

    public override void OnUpdate()
    {
        if (Singleton<GameplayManager>.Instance.gameState == GameState.Play)
        {
            // Time only accrues in the Play state, so time spent in other states, such as while
            // the mission window is open, is not counted.
            counterLevel.timeGame += Time.deltaTime;

            if (isAllAliasesUncapitive)
            {
                topMenu.UpdateInfo_State2(savingAliases, targetSavingAliases);
            }
        }
    }

    public override void OnKillAI(AI npc)
    {
        switch (npc.TypeNpc)
        {
            case TypeNPC.Alias:
            case TypeNPC.AliasCaptive:
                {
                    // Free and captive aliases share one kill counter and one map total.
                    counterLevel.countKilled_alias++;
                    totalAliasOnMap--;
                    // The GameOver check comes first, so a captive whose death ends the game is
                    // not taken off totalCapitiveAlias.
                    if (totalAliasOnMap < targetSavingAliases)
                    {
                        Singleton<GameplayManager>.Instance.ChangeGameState(GameState.GameOver);
                    }
                    // A captive killed before being freed leaves one fewer to free, which may
                    // complete the freeing stage.
                    else if (npc.TypeNpc == TypeNPC.AliasCaptive)
                    {
                        totalCapitiveAlias--;
                        UpdateFreeingStage();
                    }
                    break;
                }
            case TypeNPC.Enemy:
                {
                    counterLevel.countKilled_enemies++;
                    break;
                }
        }
    }

    /// <summary>
    /// Builds three rows: time, enemies killed and aliases saved. Only the time row can be marked a
    /// record, from the first argument; a null or empty argument list marks none.
    /// </summary>
    public override List<CompleteStatisticLineModel> GetStatisticLevelModel(params bool[] arguments)
    {
        var model = new List<CompleteStatisticLineModel>();
        model.Add(new CompleteStatisticLineModel()
        {
            typeStats = TypeStats.TimeLevel,
            countText = CyneVik.ActionShooter.Utils.FormatTime(counterLevel.timeGame),
            isRecord = arguments != null && arguments.Length > 0 && arguments[0],
        });
        model.Add(new CompleteStatisticLineModel()
        {
            typeStats = TypeStats.EnemiesKilling,
            countText = counterLevel.countKilled_enemies.ToString(),
            isRecord = false,
        });
        model.Add(new CompleteStatisticLineModel()
        {
            typeStats = TypeStats.AliasSaving,
            countText = counterLevel.countSaving_aliases.ToString(),
            isRecord = false,
        });
        return model;
    }

    public override void OnDeathPlayer()
    {
        Singleton<GameplayManager>.Instance.ChangeGameState(GameState.GameOver);
    }

    public override IEnumerator OnFinish()
    {
        yield return new WaitForSeconds(Singleton<GameplayManager>.Instance.delayBeforeFinish);
        // Score is saved aliases times the per-alias reward, plus enemy kills times the per-enemy
        // reward, plus the level's awarded coins.
        var scoreForLevel = (counterLevel.countSaving_aliases * GameRewarded.PER_SAVING_ALIAS) + (counterLevel.countKilled_enemies * GameRewarded.PER_KILLED_ENENY) + SingletonPrefab<LevelManager>.Instance.SelectedLevelStoreData.awardedCoins;
        // In this mode a shorter time than the stored record counts as a record.
        var isRecord = counterLevel.timeGame < SingletonPrefab<LevelManager>.Instance.RecordTimeLevel;
        if (isRecord)
        {
            // The bonus is added only when the stored record is at least -1, but the new time is
            // stored for every record.
            if(SingletonPrefab<LevelManager>.Instance.RecordTimeLevel >= -1) scoreForLevel += GameRewarded.PER_RECORD_TIME_LEVEL;
            SingletonPrefab<LevelManager>.Instance.RecordTimeLevel = counterLevel.timeGame;
        }
        SingletonPrefab<AchievementCounterManager>.Instance.OnKillingEnemies(counterLevel.countKilled_enemies);
        SingletonPrefab<AchievementCounterManager>.Instance.OnSavingHostages(counterLevel.countSaving_aliases);
        // The star count comes from the player's remaining HP through GetStarsCountForLevel.
        Singleton<BaseUIController>.Instance.FinishWindow.Open(GetStatisticLevelModel(isRecord), GetStarsCountForLevel(level.fpsPlayer.PlayerStat.HP), scoreForLevel);
    }

    public override IEnumerator OnGameOver()
    {
        yield return new WaitForSeconds(Singleton<GameplayManager>.Instance.delayBeforeGameOver);
        // A one-element array holds false, so the time row is not marked a record.
        Singleton<BaseUIController>.Instance.GameOverWindow.Open(GetStatisticLevelModel(new bool[1]));
    }

    public void UncapitiveAlias(AI alias)
    {
        uncapitiveAlias++;
        UpdateFreeingStage();
    }

    private void UpdateFreeingStage()
    {
        // Runs both when a captive is freed and when one is killed, so the display always shows
        // freed out of the captives still alive.
        topMenu.UpdateInfo_State1(uncapitiveAlias, totalCapitiveAlias);

        // Once every captive still alive is free, the all-freed flag is raised when the level has an
        // OnSaveAllAliased event.
        if (uncapitiveAlias >= totalCapitiveAlias && level.OnSaveAllAliased != null)
        {
            isAllAliasesUncapitive = true;
            level.OnSaveAllAliased.Invoke();
        }
    }

    public void OnAliasSaving(AI alias)
    {
        // The saved alias leaves the minimap, stops following and is deactivated before it is
        // counted, so it leaves play.
        Singleton<MinimapManager>.Instance.UnregisterMarker(alias.transform);
        alias.followPlayer = false;
        alias.gameObject.SetActive(false);

        savingAliases ++;
        counterLevel.countSaving_aliases = savingAliases;
        topMenu.UpdateInfo_State2(savingAliases, targetSavingAliases);

        // Uses >=, so reaching the target on this save requests Finish.
        if (savingAliases >= targetSavingAliases)
        {
            Singleton<GameplayManager>.Instance.ChangeGameState(GameState.Finish);
        }
    }
}
