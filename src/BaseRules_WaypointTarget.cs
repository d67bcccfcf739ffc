/*
 * Runs a reach-the-target level: OnStart shows the briefing or enters Play, OnUpdate counts play
 * time up on the top menu while in Play, and OnKillAI tallies enemy kills. Player death moves the
 * state to GameOver. OnFinish scores the kills plus the level's awarded coins, keeps a faster time
 * as the record, and reports kills to the achievement counter. It then opens the finish window,
 * with the time line marked when a record was set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Mode won by reaching the level's target zone; the zone itself requests Finish.
/// </summary>
public class BaseRules_WaypointTarget : BaseRules
{
    TopMenu_WaypointTarget topMenu;
    LevelData_WaypointTarget level;
    CounterLevel counterLevel;

    public override void OnStart()
    {
        topMenu = (TopMenu_WaypointTarget)Singleton<GameplayManager>.Instance.TopMenu;
        level = (LevelData_WaypointTarget)Singleton<GameplayManager>.Instance.CurrentLevel;

        counterLevel = new CounterLevel();
        topMenu.UpdateInfo(counterLevel.timeGame);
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
            // Here time counts up, and this same value is compared with RecordTimeLevel when the
            // level finishes.
            counterLevel.timeGame += Time.deltaTime;
            topMenu.UpdateInfo(counterLevel.timeGame);
        }
    }

    public override void OnKillAI(AI npc)
    {
        switch (npc.TypeNpc)
        {
            case TypeNPC.Enemy:
                counterLevel.countKilled_enemies++;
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
        // Score example: 6 kills give 6 × PER_KILLED_ENENY plus the level's awarded coins before
        // any record bonus.
        int scoreGained = counterLevel.countKilled_enemies * GameRewarded.PER_KILLED_ENENY + SingletonPrefab<LevelManager>.Instance.SelectedLevelStoreData.awardedCoins;
        // A record needs a strictly shorter time; for example, 75.2 s against a stored 80 s is a
        // record and replaces it, while exactly 80 s is not.
        var isRecord = counterLevel.timeGame < SingletonPrefab<LevelManager>.Instance.RecordTimeLevel;
        if (isRecord)
        {
            if (SingletonPrefab<LevelManager>.Instance.RecordTimeLevel >= -1) scoreGained += GameRewarded.PER_RECORD_TIME_LEVEL;
            SingletonPrefab<LevelManager>.Instance.RecordTimeLevel = counterLevel.timeGame;
        }
        SingletonPrefab<AchievementCounterManager>.Instance.OnKillingEnemies(counterLevel.countKilled_enemies);
        // Stars are computed from the player's HP as it stands when the finish delay ends.
        Singleton<BaseUIController>.Instance.FinishWindow.Open(GetStatisticLevelModel(isRecord), GetStarsCountForLevel(level.fpsPlayer.PlayerStat.HP), scoreGained);
    }

    public override IEnumerator OnGameOver()
    {
        yield return new WaitForSeconds(Singleton<GameplayManager>.Instance.delayBeforeGameOver);
        // A single false element means the game-over statistics never mark the time as a record.
        Singleton<BaseUIController>.Instance.GameOverWindow.Open(GetStatisticLevelModel(new bool[1]));
    }
}
