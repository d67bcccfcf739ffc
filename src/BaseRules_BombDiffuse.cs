/*
 * Runs a bomb-defusal level. OnStart reads the bombs from the level data, makes a fresh counter,
 * and either opens the mission window or switches straight to Play. While in Play, each frame
 * advances the level clock and a countdown shown in the top menu. OnDiffuseBomb counts each
 * defused bomb and, once all are done, asks GameplayManager for Finish; the manager then runs
 * OnFinish, which stops the bombs' coroutines, waits, scores the run and opens the finish window.
 * Player death goes to GameOver through the same manager, which runs OnGameOver.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using CyneVik.ActionShooter;

public class BaseRules_BombDiffuse : BaseRules {

    TopMenu_BombDiffuse topMenu;
    LevelData_BombDiffuse level;
    CounterLevel counterLevel;

    int targetBombDiffuse;
    float timeLeftExplode;

    public override void OnStart()
    {
        topMenu = (TopMenu_BombDiffuse)Singleton<GameplayManager>.Instance.TopMenu;
        level = (LevelData_BombDiffuse)Singleton<GameplayManager>.Instance.CurrentLevel;

        // The number of bombs in the level is the win target. The countdown starts from the first
        // bomb's timeToExplode only; an empty array leaves it at 0.
        targetBombDiffuse = level.bombDiffuseTargets.Length;
        if(targetBombDiffuse > 0)
            timeLeftExplode = level.bombDiffuseTargets[0].timeToExplode;

        // Every later method reads this counter, so OnStart must run before any of them. Because
        // it is created anew here, each level start begins with its own counts.
        counterLevel = new CounterLevel();
        topMenu.UpdateInfo(counterLevel.countBomb_Diffuse, targetBombDiffuse);

        if (LevelManager.GameType == GameType.Campagin || LevelManager.GameType == GameType.Survival)
        {
            string description = SingletonPrefab<LevelManager>.Instance.SelectedLevelStoreData.GetDescription();
            string fullDescription = SingletonPrefab<LevelManager>.Instance.SelectedLevelStoreData.GetDescription(true);

            // Play starts at once unless the level has a full description; the mission window is
            // then expected to switch state.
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
            // Time advances only in the Play state, so time spent paused or in the mission window
            // is left out of the recorded level time.
            counterLevel.timeGame += Time.deltaTime;

            timeLeftExplode = timeLeftExplode - Time.deltaTime;
            topMenu.UpdateInfo(counterLevel.countBomb_Diffuse, targetBombDiffuse, timeLeftExplode);
        }

    }

    public override void OnKillAI(AI npc)
    {
        // Only Enemy kills are counted in this mode; every other NPC type is ignored.
        TypeNPC typeNpc = npc.TypeNpc;
        switch (typeNpc)
        {
            case TypeNPC.Enemy:
                counterLevel.countKilled_enemies++;
                break;
        }
    }

    public override List<CompleteStatisticLineModel> GetStatisticLevelModel(params bool[] arguments)
    {
        // Builds three lines in a fixed order: time, kills and defused bombs. Only the time line
        // can be marked as a record, from arguments[0]. OnGameOver passes no arguments, so its
        // time line is never marked.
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
                typeStats = TypeStats.BombDiffiusing,
                countText = counterLevel.countBomb_Diffuse.ToString(),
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
        // Stops every coroutine on each bomb before the finish delay starts.
        for (int i = 0; i < level.bombDiffuseTargets.Length; i++)
        {
            level.bombDiffuseTargets[i].StopAllCoroutines();
        }

        yield return new WaitForSeconds(Singleton<GameplayManager>.Instance.delayBeforeFinish);

        // The score is defused bombs times PER_BOMB_DIFFUSE, plus enemy kills times
        // PER_KILLED_ENENY, plus the level's awardedCoins. For example, 3 bombs and 5 kills give 3
        // × PER_BOMB_DIFFUSE + 5 × PER_KILLED_ENENY + awardedCoins.
        int scoreForLevel = counterLevel.countBomb_Diffuse * GameRewarded.PER_BOMB_DIFFUSE + counterLevel.countKilled_enemies * GameRewarded.PER_KILLED_ENENY + SingletonPrefab<LevelManager>.Instance.SelectedLevelStoreData.awardedCoins;

        // A run that is faster than the stored record time replaces that record with this run's
        // time.
        bool isRecord = counterLevel.timeGame < SingletonPrefab<LevelManager>.Instance.RecordTimeLevel;
        if (isRecord)
        {
            if(SingletonPrefab<LevelManager>.Instance.RecordTimeLevel >= -1)
                scoreForLevel += GameRewarded.PER_RECORD_TIME_LEVEL;
            SingletonPrefab<LevelManager>.Instance.RecordTimeLevel = counterLevel.timeGame;
        }

        // Achievement counters receive this run's totals once per finish, after the score has been
        // worked out.
        SingletonPrefab<AchievementCounterManager>.Instance.OnFinishBombPlantedDiffuse(counterLevel.countBomb_Diffuse);
        SingletonPrefab<AchievementCounterManager>.Instance.OnKillingEnemies(counterLevel.countKilled_enemies);

        // The star count comes from the player's HP at this moment, through the base class. That
        // call may also report a full-life completion.
        Singleton<BaseUIController>.Instance.FinishWindow.Open(GetStatisticLevelModel(isRecord),
            GetStarsCountForLevel(level.fpsPlayer.PlayerStat.HP), scoreForLevel);
    }

    public override System.Collections.IEnumerator OnGameOver()
    {
        for (int i = 0; i < level.bombDiffuseTargets.Length; i++)
        {
            level.bombDiffuseTargets[i].StopAllCoroutines();
        }
        yield return new WaitForSeconds(Singleton<GameplayManager>.Instance.delayBeforeGameOver);
        Singleton<BaseUIController>.Instance.GameOverWindow.Open(GetStatisticLevelModel());
    }

    public void OnDiffuseBomb(BombDiffuseTarget bombDiffuse)
    {
        // Nothing here checks whether this bomb was already counted, so each call adds one to the
        // count and unregisters the bomb's minimap marker.
        counterLevel.countBomb_Diffuse++;
        Singleton<MinimapManager>.Instance.UnregisterMarker(bombDiffuse.transform);

        topMenu.UpdateInfo(counterLevel.countBomb_Diffuse, targetBombDiffuse);

        // Uses >= so that reaching the target triggers Finish. ChangeGameState ignores a repeated
        // Finish, so any later calls do not start OnFinish a second time.
        if (counterLevel.countBomb_Diffuse >= targetBombDiffuse)
        {
            Singleton<GameplayManager>.Instance.ChangeGameState(GameState.Finish);
        }
    }
}
