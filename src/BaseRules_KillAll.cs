/*
 * Runs the kill-all level mode, where the level is finished once as many enemies are killed as the
 * level listed at start. OnStart fixes that target and shows 0 of it. OnKillAI counts kills and
 * requests Finish, and OnFinish scores only enemy kills, awarded coins and a record-time bonus.
 * OnUpdate counts play time only in the Play state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BaseRules_KillAll : BaseRules
{
    TopMenu_KillAll topMenu;
    LevelData_KillAll level;

    /// <summary>
    /// Enemy count taken once in OnStart; nothing here raises it if more enemies appear later.
    /// </summary>
    int targetCountEnemy;
    CounterLevel counterLevel;

    public override void OnStart()
    {
        // Created first because the top menu update below reads its kill count.
        counterLevel = new CounterLevel();

        topMenu = (TopMenu_KillAll)Singleton<GameplayManager>.Instance.TopMenu;
        level = (LevelData_KillAll)Singleton<GameplayManager>.Instance.CurrentLevel;

        targetCountEnemy = level.GetNPCs(TypeNPC.Enemy).Count;
        topMenu.UpdateInfo(counterLevel.countKilled_enemies, targetCountEnemy);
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
            counterLevel.timeGame += Time.deltaTime;
        }
    }

    public override void OnKillAI(AI npc)
    {
        switch (npc.TypeNpc)
        {
            case TypeNPC.Alias:
                {
                    // Alias and hostage kills are counted but do not affect the target.
                    counterLevel.countKilled_alias++;
                    break;
                }
            case TypeNPC.Hostage:
                {
                    counterLevel.countKilled_hostage++;
                    break;
                }
            case TypeNPC.Enemy:
                {
                    counterLevel.countKilled_enemies++;
                    topMenu.UpdateInfo(counterLevel.countKilled_enemies, targetCountEnemy);
                    // Example: with 4 enemies listed, the fourth kill gives 4 >= 4 and requests
                    // Finish.
                    if (counterLevel.countKilled_enemies >= targetCountEnemy)
                    {
                        Singleton<GameplayManager>.Instance.ChangeGameState(GameState.Finish);
                    }
                    break;
                }
        }
    }

    /// <summary>
    /// Builds two rows, time and enemies killed; only the time row can be marked a record, from the
    /// first argument.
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
        return model;
    }

    public override void OnDeathPlayer()
    {
        Singleton<GameplayManager>.Instance.ChangeGameState(GameState.GameOver);
    }

    public override IEnumerator OnFinish()
    {
        yield return new WaitForSeconds(Singleton<GameplayManager>.Instance.delayBeforeFinish);
        // Score is enemy kills times the per-enemy reward plus the level's awarded coins.
        int scoreGained = (counterLevel.countKilled_enemies * GameRewarded.PER_KILLED_ENENY) + SingletonPrefab<LevelManager>.Instance.SelectedLevelStoreData.awardedCoins;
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
        // The star count comes from the player's remaining HP through GetStarsCountForLevel.
        Singleton<BaseUIController>.Instance.FinishWindow.Open(GetStatisticLevelModel(isRecord), GetStarsCountForLevel(level.fpsPlayer.PlayerStat.HP), scoreGained);
    }

    public override IEnumerator OnGameOver()
    {
        yield return new WaitForSeconds(Singleton<GameplayManager>.Instance.delayBeforeGameOver);
        // A one-element array holds false, so no row is marked a record.
        Singleton<BaseUIController>.Instance.GameOverWindow.Open(GetStatisticLevelModel(new bool[1]));
    }
}
