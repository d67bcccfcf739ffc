/*
 * Runs the hostage level mode: the player leads hostages to a saving zone until a target number is
 * saved, and loses once so many hostages die that the target is out of reach. OnStart reads the
 * hostage count and target from the current level. OnUpdate shows the saving zone only while a
 * hostage follows the player, and OnKillAI and OnHostageSave change the shared counters and
 * request GameOver or Finish. OnFinish and OnGameOver wait for the manager's delay, then open the
 * result windows with rows from GetStatisticLevelModel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BaseRules_Hostages : BaseRules
{
    TopMenu_Hostages topMenu;
    LevelData_Hostages level;

    CounterLevel counterLevel;
    int targetHostages;
    int savingHostages;
    /// <summary>
    /// Hostages alive at start minus those killed; saved hostages are not subtracted, so they still
    /// count toward reaching the target.
    /// </summary>
    int liveHostages;

    public override void OnStart()
    {
        topMenu = (TopMenu_Hostages)Singleton<GameplayManager>.Instance.TopMenu;
        level = (LevelData_Hostages)Singleton<GameplayManager>.Instance.CurrentLevel;

        liveHostages = level.GetNPCs(TypeNPC.Hostage).Count;
        targetHostages = level.targetHostages;
        savingHostages = 0;

        counterLevel = new CounterLevel();

        // The menu shows saved out of target, starting at 0.
        topMenu.UpdateInfo(savingHostages, targetHostages);
        // In campaign or survival play, a non-empty full description opens the mission window
        // instead of starting play at once.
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
            // The saving zone is enabled only while some hostage follows the player and is hidden
            // again once none does, checked every frame in Play.
            var hasFollowingHostage = Singleton<NPCRegistry>.Instance.HasHostageFollower();
            level.savingZone.gameObject.SetActive(hasFollowingHostage);

            counterLevel.timeGame += Time.deltaTime;
        }
    }

    public override void OnKillAI(AI npc)
    {
        switch (npc.TypeNpc)
        {
            case TypeNPC.Alias:
                {
                    // Alias deaths are counted for statistics but have no effect on the outcome
                    // here.
                    counterLevel.countKilled_alias++;
                    break;
                }
            case TypeNPC.Hostage:
                {
                    liveHostages--;
                    counterLevel.countKilled_hostage++;
                    // Example: 5 hostages and a target of 3; the third death leaves 2 alive, fewer
                    // than 3, so the game is lost.
                    if (liveHostages < targetHostages)
                    {
                        Singleton<GameplayManager>.Instance.ChangeGameState(GameState.GameOver);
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
    /// Builds three rows: time, enemies killed and hostages saved. Only the time row can be marked
    /// a record, from the first argument; a null or empty argument list marks none.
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
            typeStats = TypeStats.HostageSaving,
            countText = counterLevel.countSaving_hostage.ToString(),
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
        // Score is saved hostages times the per-hostage reward, plus enemy kills times the
        // per-enemy reward, plus the level's awarded coins.
        int scoreGained = (counterLevel.countSaving_hostage * GameRewarded.PER_SAVING_HOSTAGE) + (counterLevel.countKilled_enemies * GameRewarded.PER_KILLED_ENENY) + SingletonPrefab<LevelManager>.Instance.SelectedLevelStoreData.awardedCoins;
        // A shorter time than the stored record counts as a record.
        var isRecord = counterLevel.timeGame < SingletonPrefab<LevelManager>.Instance.RecordTimeLevel;
        if (isRecord)
        {
            // The bonus is added only when the stored record is at least -1, but the new time is
            // stored for every record.
            if (SingletonPrefab<LevelManager>.Instance.RecordTimeLevel >= -1) scoreGained += GameRewarded.PER_RECORD_TIME_LEVEL;
            SingletonPrefab<LevelManager>.Instance.RecordTimeLevel = counterLevel.timeGame;
        }
        SingletonPrefab<AchievementCounterManager>.Instance.OnKillingEnemies(counterLevel.countKilled_enemies);
        SingletonPrefab<AchievementCounterManager>.Instance.OnSavingHostages(counterLevel.countSaving_hostage);
        // The star count comes from the player's remaining HP through GetStarsCountForLevel.
        Singleton<BaseUIController>.Instance.FinishWindow.Open(GetStatisticLevelModel(isRecord), GetStarsCountForLevel(level.fpsPlayer.PlayerStat.HP), scoreGained);
    }

    public override IEnumerator OnGameOver()
    {
        yield return new WaitForSeconds(Singleton<GameplayManager>.Instance.delayBeforeGameOver);
        // A one-element array holds false, so no row is marked a record.
        Singleton<BaseUIController>.Instance.GameOverWindow.Open(GetStatisticLevelModel(new bool[1]));
    }

    public void OnHostageSave(AI hostage)
    {
        Singleton<MinimapManager>.Instance.UnregisterMarker(hostage.transform);
        hostage.followPlayer = false;
        // The saved hostage leaves the minimap, stops following and is deactivated before it is
        // counted.
        hostage.gameObject.SetActive(false);

        savingHostages ++;
        counterLevel.countSaving_hostage = savingHostages;
        topMenu.UpdateInfo(savingHostages, targetHostages);
        // Uses equality, so Finish is requested only on the save that makes the count equal to the
        // target.
        if (savingHostages == targetHostages)
        {
            Singleton<GameplayManager>.Instance.ChangeGameState(GameState.Finish);
        }
    }
}
