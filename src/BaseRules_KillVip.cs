/*
 * Runs the kill-the-VIP level mode: killing the level's VIP either requests Finish or, when the
 * level has an evacuation zone, reveals that zone. OnStart hides the zone and sets the top menu to
 * 0 of 1. OnKillAI watches enemy deaths for the VIP, and OnFinish scores kills and coins and
 * reports one VIP kill. OnUpdate counts play time only in the Play state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BaseRules_KillVip : BaseRules
{
    TopMenu_KillVip topMenu;
    LevelData_KillVip level;
    CounterLevel counterLevel;

    public override void OnStart()
    {
        topMenu = (TopMenu_KillVip)Singleton<GameplayManager>.Instance.TopMenu;
        level = (LevelData_KillVip)Singleton<GameplayManager>.Instance.CurrentLevel;

        counterLevel = new CounterLevel();
        // A level may have no evacuation zone; the null check lets both kinds of level use this
        // class.
        if (level.evacuationZone != null)
        {
            level.evacuationZone.gameObject.SetActive(false);
        }
        // Fixed at 0 of 1, since there is a single VIP.
        topMenu.UpdateInfo(0, 1);
        if (LevelManager.GameType == GameType.Campagin || LevelManager.GameType == GameType.Survival)
        {
            var description = SingletonPrefab<LevelManager>.Instance.SelectedLevelStoreData.GetDescription(false);
            var fullDescription = SingletonPrefab<LevelManager>.Instance.SelectedLevelStoreData.GetDescription(true);
            // A non-empty full description opens the mission window instead of starting play at
            // once.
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
                    // The VIP is only looked for in this Enemy case, so it is recognised only if
                    // its type is Enemy; its kill is counted like any other enemy.
                    counterLevel.countKilled_enemies++;

                    // With an evacuation zone, the VIP's death reveals it; without one, it requests
                    // Finish.
                    if (level.evacuationZone != null)
                    {
                        if (npc == level.vipPerson)
                        {
                            // The menu switches to its evacuation display and the zone is shown;
                            // this handler does not request Finish in that case.
                            topMenu.UpdateInfoEvacuation();
                            level.evacuationZone.gameObject.SetActive(true);
                        }    
                    }
                    else if (npc == level.vipPerson)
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
        int scoreGained = counterLevel.countKilled_enemies * GameRewarded.PER_KILLED_ENENY + SingletonPrefab<LevelManager>.Instance.SelectedLevelStoreData.awardedCoins;
        var isRecord = counterLevel.timeGame < SingletonPrefab<LevelManager>.Instance.RecordTimeLevel;
        if (isRecord)
        {
            // The bonus is added only when the stored record is at least -1, but the new time is
            // stored for every record.
            if (SingletonPrefab<LevelManager>.Instance.RecordTimeLevel >= -1) scoreGained += GameRewarded.PER_RECORD_TIME_LEVEL;
            SingletonPrefab<LevelManager>.Instance.RecordTimeLevel = counterLevel.timeGame;
        }
        SingletonPrefab<AchievementCounterManager>.Instance.OnKillingEnemies(counterLevel.countKilled_enemies);
        // One VIP kill is reported on every finish of this mode.
        SingletonPrefab<AchievementCounterManager>.Instance.OnKillingVIP(1);
        Singleton<BaseUIController>.Instance.FinishWindow.Open(GetStatisticLevelModel(isRecord), GetStarsCountForLevel(level.fpsPlayer.PlayerStat.HP), scoreGained);

    }

    public override IEnumerator OnGameOver()
    {
        yield return new WaitForSeconds(Singleton<GameplayManager>.Instance.delayBeforeGameOver);
        // A one-element array holds false, so no row is marked a record.
        Singleton<BaseUIController>.Instance.GameOverWindow.Open(GetStatisticLevelModel(new bool[1]));

    }
}
