/*
 * Runs the training level: OnStart counts the level's hostages and shows a rescued-of-total tally,
 * then the briefing or Play. OnUpdate accumulates play time only in Play, and OnKillAI tallies
 * killed hostages and enemies. OnHostageSave takes a rescued hostage off the minimap and out of
 * the scene and updates the tally. Player death leads to the tutorial game-over window. OnFinish
 * keeps a faster time as the record, reports enemy kills and rescues to the achievement counter,
 * and opens the tutorial finish window.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Training rules: hostages are brought to the rescue zone, and the tutorial's end
/// (LevelData_Tir.OnCompleteTutorial) finishes the level with the tutorial windows.
/// </summary>
public class BaseRules_Tir : BaseRules
{
    TopMenu_Tir topMenu;
    LevelData_Tir level;

    CounterLevel counterLevel;
    int totalHostages;

    public override void OnStart()
    {
        topMenu = (TopMenu_Tir)Singleton<GameplayManager>.Instance.TopMenu;
        level = (LevelData_Tir)Singleton<GameplayManager>.Instance.CurrentLevel;

        // The hostage total is read once at start, so the tally's second number stays fixed for
        // the whole level.
        totalHostages = level.GetNPCs(TypeNPC.Hostage).Count;
        counterLevel = new CounterLevel();

        topMenu.UpdateInfo(0, totalHostages);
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
        // Time is added only in the Play state, so frames in any other state, such as after
        // Finish, do not count toward the time record.
        if (Singleton<GameplayManager>.Instance.gameState == GameState.Play)
        {
            counterLevel.timeGame += Time.deltaTime;
        }
    }

    public override void OnKillAI(AI npc)
    {
        switch (npc.TypeNpc)
        {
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

    // The tutorial window shows no score, so only the time record and the counters are kept.
    public override IEnumerator OnFinish()
    {
        yield return new WaitForSeconds(Singleton<GameplayManager>.Instance.delayBeforeFinish);
        // A new time is stored only if it is strictly lower than RecordTimeLevel; for example,
        // 42.5 s against a record of 50 s replaces it.
        if (counterLevel.timeGame < SingletonPrefab<LevelManager>.Instance.RecordTimeLevel)
        {
            SingletonPrefab<LevelManager>.Instance.RecordTimeLevel = counterLevel.timeGame;
        }
        SingletonPrefab<AchievementCounterManager>.Instance.OnKillingEnemies(counterLevel.countKilled_enemies);
        // Both counts are added to the stored achievement totals; a count of zero adds and reports
        // nothing.
        SingletonPrefab<AchievementCounterManager>.Instance.OnSavingHostages(counterLevel.countSaving_hostage);
        Singleton<BaseUIController>.Instance.FinishTutorialWindow.OpenWindow();
    }

    public override IEnumerator OnGameOver()
    {
        yield return new WaitForSeconds(Singleton<GameplayManager>.Instance.delayBeforeGameOver);
        Singleton<BaseUIController>.Instance.InGameWindow.CloseWindow();
        Singleton<BaseUIController>.Instance.GameOverTutorialWindow.OpenWindow();
    }

    public void OnHostageSave(AI hostage)
    {
        Singleton<MinimapManager>.Instance.UnregisterMarker(hostage.transform);
        hostage.followPlayer = false;
        hostage.gameObject.SetActive(false);

        // Each call adds exactly one rescue to the tally shown against the start-time total, for
        // example 2 of 5.
        counterLevel.countSaving_hostage++;
        topMenu.UpdateInfo(counterLevel.countSaving_hostage, totalHostages);
    }
}
