/*
 * Runs a survival-timer level: OnStart caches the top menu and level data, then shows the briefing
 * or enters Play. While in Play, OnUpdate counts the remaining time down on the menu and starts
 * enemy waves, and OnKillAI re-arms the wave countdown once a wave's kills reach its spawn count.
 * Reaching totalTimeAlive moves the state to Finish and player death moves it to GameOver. Both
 * end coroutines halt the wave manager before opening their result windows.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Mode won by staying alive for totalTimeAlive seconds while the wave manager sends enemies.
/// </summary>
public class BaseRules_TimerTarget : BaseRules
{
    // The HP an AI starts with.
    const float HP_ENEMY = 100f;

    TopMenu_TimerTarget topMenu;
    LevelData_TimerTarget level;
    CounterLevel counterLevel;

    float timeToNextWave;
    int countKilledInWave;
    /// <summary>
    /// True while a countdown to the next wave runs; cleared when a wave starts and set again once
    /// that wave's kills reach NpcsToSpawn.
    /// </summary>
    bool needStartWave;

    public override void OnStart()
    {
        topMenu = (TopMenu_TimerTarget)Singleton<GameplayManager>.Instance.TopMenu;
        level = (LevelData_TimerTarget)Singleton<GameplayManager>.Instance.CurrentLevel;

        counterLevel = new CounterLevel();

        timeToNextWave = level.waveManager.delayFirstWave;
        needStartWave = true;
        topMenu.UpdateInfo(level.totalTimeAlive);
        if (LevelManager.GameType == GameType.Campagin || LevelManager.GameType == GameType.Survival)
        {
            var description = SingletonPrefab<LevelManager>.Instance.SelectedLevelStoreData.GetDescription(false);
            var fullDescription = SingletonPrefab<LevelManager>.Instance.SelectedLevelStoreData.GetDescription(true);
            // For campaign and survival with a non-empty full description, this branch opens the
            // briefing and leaves the state unchanged; OnUpdate advances nothing until the state
            // is Play.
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
            // Waves come as in survival.
            if (needStartWave)
            {
                if (timeToNextWave > 0)
                {
                    timeToNextWave -= Time.deltaTime;
                }
                else
                {
                    countKilledInWave = 0;
                    level.waveManager.StartWave(HP_ENEMY);
                    needStartWave = false;
                }
            }
            counterLevel.timeGame += Time.deltaTime;
            // The remaining time is clamped at zero because the last frame's deltaTime can push
            // timeGame past the limit: with totalTimeAlive 60 and timeGame 60.013 the menu shows
            // 0, not a negative value.
            topMenu.UpdateInfo(Mathf.Max(level.totalTimeAlive - counterLevel.timeGame, 0f));

            if (counterLevel.timeGame >= level.totalTimeAlive)
            {
                Singleton<GameplayManager>.Instance.ChangeGameState(GameState.Finish);
            }
        }
    }

    public override void OnKillAI(AI npc)
    {
        switch (npc.TypeNpc)
        {
            case TypeNPC.Enemy:
                counterLevel.countKilled_enemies++;
                countKilledInWave++;
                // Example: if NpcsToSpawn is 8, the eighth enemy kill since the last StartWave
                // sets the countdown to delayWaves, and OnUpdate starts the next wave when it runs
                // out.
                if (countKilledInWave >= level.waveManager.NpcsToSpawn)
                {
                    timeToNextWave = level.waveManager.delayWaves;
                    needStartWave = true;
                }
                break;
        }
    }

    public override List<CompleteStatisticLineModel> GetStatisticLevelModel(params bool[] arguments)
    {
        var model = new List<CompleteStatisticLineModel>();
        model.Add(new CompleteStatisticLineModel()
        {
            typeStats = TypeStats.TimeLevel,
            countText = CyneVik.ActionShooter.Utils.FormatTime(counterLevel.timeGame),
            isRecord = false,
        });
        model.Add(new CompleteStatisticLineModel()
        {
            typeStats = TypeStats.EnemiesKilling,
            countText = counterLevel.countKilled_enemies.ToString(),
            isRecord = arguments != null && arguments.Length > 0 && arguments[0],
        });
        return model;
    }

    public override void OnDeathPlayer()
    {
        Singleton<GameplayManager>.Instance.ChangeGameState(GameState.GameOver);
    }

    public override IEnumerator OnFinish()
    {
        // No more enemies come once the time is up.
        level.waveManager.StopAllCoroutines();
        yield return new WaitForSeconds(Singleton<GameplayManager>.Instance.delayBeforeFinish);
        // Score is kills times PER_KILLED_ENENY plus the level's awarded coins, with
        // PER_RECORD_ENEMY_KILLING_LEVEL added only when kills strictly beat the stored record, so
        // 40 kills against a record of 40 earns no bonus.
        int scoreGained = counterLevel.countKilled_enemies * GameRewarded.PER_KILLED_ENENY + SingletonPrefab<LevelManager>.Instance.SelectedLevelStoreData.awardedCoins;
        // Every win takes the same time, so the record is the kills.
        var isRecord = counterLevel.countKilled_enemies > SingletonPrefab<LevelManager>.Instance.RecordKillingEnemies;
        if (isRecord)
        {
            scoreGained += GameRewarded.PER_RECORD_ENEMY_KILLING_LEVEL;
            SingletonPrefab<LevelManager>.Instance.RecordKillingEnemies = counterLevel.countKilled_enemies;
        }
        SingletonPrefab<AchievementCounterManager>.Instance.OnKillingEnemies(counterLevel.countKilled_enemies);
        Singleton<BaseUIController>.Instance.FinishWindow.Open(GetStatisticLevelModel(isRecord), GetStarsCountForLevel(level.fpsPlayer.PlayerStat.HP), scoreGained);
    }

    public override IEnumerator OnGameOver()
    {
        level.waveManager.StopAllCoroutines();
        yield return new WaitForSeconds(Singleton<GameplayManager>.Instance.delayBeforeGameOver);
        // new bool[1] holds a single false, so no line is marked as a record on game over.
        Singleton<BaseUIController>.Instance.GameOverWindow.Open(GetStatisticLevelModel(new bool[1]));
    }
}
