/*
 * Runs survival mode as timed waves of enemies, where player death ends the run. OnUpdate counts
 * down to each wave and starts it through the level's wave manager, while OnKillAI counts kills in
 * the wave and, once the wave's enemies are all dead, arms the countdown for the next one. Player
 * death requests Finish rather than GameOver. OnFinish scores kills plus bonuses for longer
 * survival and more kills, stores those records, and reports the score to a leaderboard when it
 * beats the stored score. timeToNextWave, needStartWave and countKilledInWave are shared between
 * OnUpdate and OnKillAI.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BaseRules_Survival : BaseRules
{
    TopMenu_Survival topMenu;
    LevelData_Survival level;
    CounterLevel counterLevel;

    int totalWave;
    /// <summary>
    /// Seconds left before the next wave; it stays at 0 while a wave runs.
    /// </summary>
    float timeToNextWave;
    int countKilledInWave;
    /// <summary>
    /// True between waves; while set, OnUpdate counts down instead of waiting for kills.
    /// </summary>
    bool needStartWave;
    
    public override void OnStart()
    {
        topMenu = (TopMenu_Survival)Singleton<GameplayManager>.Instance.TopMenu;
        level = (LevelData_Survival)Singleton<GameplayManager>.Instance.CurrentLevel;

        counterLevel = new CounterLevel();

        // The first wave waits delayFirstWave; later waves wait delayWaves, set in OnKillAI.
        timeToNextWave = level.waveManager.delayFirstWave;
        needStartWave = true;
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
            if (needStartWave)
            {
                if (timeToNextWave > 0)
                {
                    timeToNextWave -= Time.deltaTime;
                }
                else
                {
                    // The countdown can pass below zero on the last frame, so it is set to 0 for
                    // the display.
                    timeToNextWave = 0f;
                    countKilledInWave = 0;
                    // Enemy HP grows with the wave number as read before StartWave: with
                    // initHpEnemy 100, incrementHp 20 and waveNumber 2, enemies get 140.
                    level.waveManager.StartWave(level.initHpEnemy + (level.waveManager.waveNumber * level.incrementHp));
                    needStartWave = false;
                }
            }
            counterLevel.timeGame += Time.deltaTime;
            // Enemies left are shown as the wave's NpcsToSpawn minus kills in this wave.
            topMenu.UpdateInfo(level.waveManager.waveNumber, level.waveManager.NpcsToSpawn - countKilledInWave, timeToNextWave);
        }
    }

    public override void OnKillAI(AI npc)
    {
        switch (npc.TypeNpc)
        {
            case TypeNPC.Alias:
                {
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
                    countKilledInWave++;
                    // When the wave's kills reach its size, the next countdown starts from
                    // delayWaves.
                    if (countKilledInWave >= level.waveManager.NpcsToSpawn)
                    {
                        timeToNextWave = level.waveManager.delayWaves;
                        needStartWave = true;
                    }                    
                    break;
                }
        }
    }

    /// <summary>
    /// Both flags need at least two arguments; with only one argument, neither row is marked a
    /// record.
    /// </summary>
    public override List<CompleteStatisticLineModel> GetStatisticLevelModel(params bool[] arguments)
    {
        var model = new List<CompleteStatisticLineModel>();
        model.Add(new CompleteStatisticLineModel()
        {
            typeStats = TypeStats.TimeLevel,
            countText = CyneVik.ActionShooter.Utils.FormatTime(counterLevel.timeGame),
            isRecord = arguments != null && arguments.Length >= 2 && arguments[0],
        });
        model.Add(new CompleteStatisticLineModel()
        {
            typeStats = TypeStats.EnemiesKilling,
            countText = counterLevel.countKilled_enemies.ToString(),
            isRecord = arguments != null && arguments.Length >= 2 && arguments[1],
        });
        return model;
    }

    public override void OnDeathPlayer()
    {
        // Death is the normal end of a survival run, so it requests Finish and the run is scored.
        Singleton<GameplayManager>.Instance.ChangeGameState(GameState.Finish);
    }

    public override IEnumerator OnFinish()
    {
        yield return new WaitForSeconds(Singleton<GameplayManager>.Instance.delayBeforeFinish);
        // Here a longer time and more kills than the stored records count as records, unlike the
        // other modes.
        var isRecordTime = counterLevel.timeGame > SingletonPrefab<LevelManager>.Instance.RecordTimeLevel;
        var isRecordKilling = counterLevel.countKilled_enemies > SingletonPrefab<LevelManager>.Instance.RecordKillingEnemies;
        int scoreForAdd = counterLevel.countKilled_enemies * GameRewarded.PER_KILLED_ENENY;
        if (isRecordTime)
        {
            scoreForAdd += GameRewarded.PER_RECORD_TIME_LEVEL;
            SingletonPrefab<LevelManager>.Instance.RecordTimeLevel = counterLevel.timeGame;
        }
        if (isRecordKilling)
        {
            scoreForAdd += GameRewarded.PER_RECORD_ENEMY_KILLING_LEVEL;
            SingletonPrefab<LevelManager>.Instance.RecordKillingEnemies = counterLevel.countKilled_enemies;
        }

        SingletonPrefab<AchievementCounterManager>.Instance.OnKillingEnemies(counterLevel.countKilled_enemies);

        // The stored score for the selected level in survival play, which this run's score must
        // beat.
        var lastScore = SingletonPrefab<LevelManager>.Instance.GetScoreForLevel(SingletonPrefab<LevelManager>.Instance.SelectedLevel, GameType.Survival);
        // The best records are stored again and the leaderboard is updated only when this run
        // beats the stored score for the level.
        if (scoreForAdd > lastScore)
        {
            // Mathf.Max keeps whichever of the stored and current values is larger.
            SingletonPrefab<LevelManager>.Instance.RecordTimeLevel = Mathf.Max(SingletonPrefab<LevelManager>.Instance.RecordTimeLevel, counterLevel.timeGame);
            SingletonPrefab<LevelManager>.Instance.RecordKillingEnemies = Mathf.Max(SingletonPrefab<LevelManager>.Instance.RecordKillingEnemies, counterLevel.countKilled_enemies);
            // The leaderboard index is the selected level plus one, with no callbacks passed.
            CyneVik.Utils.GpGames.ReportLeaderboardScore(SingletonPrefab<LevelManager>.Instance.SelectedLevel + 1, scoreForAdd, null, null);
        }
        // Survival always grants the maximum star count, whatever the player's HP.
        Singleton<BaseUIController>.Instance.FinishWindow.Open(GetStatisticLevelModel(isRecordTime, isRecordKilling), GameSettings.MAX_STARS_FOR_LEVEL, scoreForAdd);
    }

    public override IEnumerator OnGameOver()
    {
        yield return new WaitForSeconds(Singleton<GameplayManager>.Instance.delayBeforeGameOver);
        // A two-element array holds false twice, so neither row is marked a record.
        Singleton<BaseUIController>.Instance.GameOverWindow.Open(GetStatisticLevelModel(new bool[2]));
    }
}
