/*
 * Runs a bomb-planting level. OnStart hides the evacuation zone, takes the number of plant targets
 * as the goal, makes a fresh counter, and then opens the mission window or switches to Play.
 * OnPlantBomb counts each planted bomb, remembers the first one, and shows the evacuation zone
 * once every target is planted. Planting alone does not end the level. While in Play, the top menu
 * shows the first planted bomb's timer. When the manager enters Finish, OnFinish stops the bombs'
 * coroutines, waits, scores the run, opens the finish window and plays an explosion sound; player
 * death leads to OnGameOver instead.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using CyneVik.ActionShooter;

public class BaseRules_BombPlant : BaseRules {

    TopMenu_BombPlant topMenu;
    LevelData_BombPlant level;
    CounterLevel counterLevel;

    int totalPlantBombs;
    /// <summary>
    /// Stays null until the first OnPlantBomb call. OnUpdate shows a bomb timer only after this is
    /// set.
    /// </summary>
    BombPlantedTarget firstPlantBomb;

    public override void OnStart()
    {
        topMenu = (TopMenu_BombPlant)Singleton<GameplayManager>.Instance.TopMenu;
        level = (LevelData_BombPlant)Singleton<GameplayManager>.Instance.CurrentLevel;

        firstPlantBomb = null;
        // The evacuation zone stays inactive until OnPlantBomb has counted every target.
        level.targetEvacuationZone.gameObject.SetActive(false);
        totalPlantBombs = level.BombPlantedTargets.Length;
        counterLevel = new CounterLevel();
        // Passes -1 as the time argument while no bomb has been planted, the same value
        // OnPlantBomb passes.
        topMenu.UpdateInfo(counterLevel.countBomb_Placing, totalPlantBombs, -1);

        if (LevelManager.GameType == GameType.Campagin || LevelManager.GameType == GameType.Survival)
        {
            string description = SingletonPrefab<LevelManager>.Instance.SelectedLevelStoreData.GetDescription();
            string fullDescription = SingletonPrefab<LevelManager>.Instance.SelectedLevelStoreData.GetDescription(true);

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
            // Time advances only in the Play state, so pauses and the mission window do not count
            // toward the recorded level time.
            counterLevel.timeGame += Time.deltaTime;

            if (firstPlantBomb != null)
            {
                // Only the first planted bomb's timeExplode is shown, even after more bombs are
                // planted.
                topMenu.UpdateInfo(counterLevel.countBomb_Placing, totalPlantBombs, firstPlantBomb.timeExplode);
            }

        }
    }

    public override void OnKillAI(AI npc)
    {
        // Kills of allies, hostages and enemies are counted separately. Only the enemy count feeds
        // the score, the statistics and the achievements.
        TypeNPC typeNpc = npc.TypeNpc;
        switch (typeNpc)
        {
            case TypeNPC.Alias:
                counterLevel.countKilled_alias++;
                break;
            case TypeNPC.Hostage:
                counterLevel.countKilled_hostage++;
                break;
            case TypeNPC.Enemy:
                counterLevel.countKilled_enemies++;
                break;
        }
    }

    public override List<CompleteStatisticLineModel> GetStatisticLevelModel(params bool[] arguments)
    {
        // Builds three lines in a fixed order: time, enemy kills and planted bombs. Only the time
        // line can be marked as a record, from arguments[0], which OnGameOver does not pass.
        return new List<CompleteStatisticLineModel>()
        {
            new CompleteStatisticLineModel()
            {
                typeStats = TypeStats.TimeLevel,
                countText = Utils.FormatTime(counterLevel.timeGame),
                isRecord = arguments != null && arguments.Length > 0 && arguments[0]
            },

            new CompleteStatisticLineModel()
            {
                typeStats = TypeStats.EnemiesKilling,
                countText = counterLevel.countKilled_enemies.ToString(),
                isRecord = false
            },

            new CompleteStatisticLineModel()
            {
                typeStats = TypeStats.BombPlanted,
                countText = counterLevel.countBomb_Placing.ToString(),
                isRecord = false
            }
        };
    }

    public override void OnDeathPlayer()
    {
        Singleton<GameplayManager>.Instance.ChangeGameState(GameState.GameOver);
    }

    public override System.Collections.IEnumerator OnFinish()
    {
        // Stops every coroutine on each plant target before the finish delay.
        for (int i = 0; i < level.BombPlantedTargets.Length; i++)
        {
            level.BombPlantedTargets[i].StopAllCoroutines();
        }

        yield return new WaitForSeconds(Singleton<GameplayManager>.Instance.delayBeforeFinish);

        // For example, 2 planted bombs and 4 kills score 2 × PER_BOMB_PLANTED + 4 ×
        // PER_KILLED_ENENY + the level's awardedCoins.
        int scoreForLevel = counterLevel.countBomb_Placing * GameRewarded.PER_BOMB_PLANTED + counterLevel.countKilled_enemies * GameRewarded.PER_KILLED_ENENY + SingletonPrefab<LevelManager>.Instance.SelectedLevelStoreData.awardedCoins;

        // A run faster than the stored record time replaces that record with this run's time.
        bool isRecord = counterLevel.timeGame < SingletonPrefab<LevelManager>.Instance.RecordTimeLevel;
        if (isRecord)
        {
            if (SingletonPrefab<LevelManager>.Instance.RecordTimeLevel >= -1)
                scoreForLevel += GameRewarded.PER_RECORD_TIME_LEVEL;
            SingletonPrefab<LevelManager>.Instance.RecordTimeLevel = counterLevel.timeGame;
        }

        SingletonPrefab<AchievementCounterManager>.Instance.OnFinishBombPlantedDiffuse(counterLevel.countBomb_Placing);
        SingletonPrefab<AchievementCounterManager>.Instance.OnKillingEnemies(counterLevel.countKilled_enemies);

        // Stars come from the player's HP at this moment; the base-class call may also report a
        // full-life achievement.
        Singleton<BaseUIController>.Instance.FinishWindow.Open(GetStatisticLevelModel(isRecord),
            GetStarsCountForLevel(level.fpsPlayer.PlayerStat.HP), scoreForLevel);

        // WaitForSecondsRealtime ignores Time.timeScale, so the explosion sound plays 0.3 real
        // seconds after the finish window opens, whatever the time scale is.
        yield return new WaitForSecondsRealtime(0.3f);
        Singleton<SoundManager>.Instance.PlayBombBoomSound();
    }

    public override System.Collections.IEnumerator OnGameOver()
    {
        for (int i = 0; i < level.BombPlantedTargets.Length; i++)
        {
            level.BombPlantedTargets[i].StopAllCoroutines();
        }
        yield return new WaitForSeconds(Singleton<GameplayManager>.Instance.delayBeforeGameOver);
        Singleton<BaseUIController>.Instance.GameOverWindow.Open(GetStatisticLevelModel());
    }

    public void OnPlantBomb(BombPlantedTarget bombPlantedTarget)
    {
        // No check is made for a bomb reported twice, so each call adds one to the planted count.
        counterLevel.countBomb_Placing++;
        topMenu.UpdateInfo(counterLevel.countBomb_Placing, totalPlantBombs, -1);
        if (firstPlantBomb == null)
            firstPlantBomb = bombPlantedTarget;

        // Reaching the target count only reveals the evacuation zone; this method does not change
        // the game state.
        if (counterLevel.countBomb_Placing >= totalPlantBombs)
        {
            level.targetEvacuationZone.gameObject.SetActive(true);
        }
    }
}
