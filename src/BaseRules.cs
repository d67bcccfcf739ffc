/*
 * Defines the shared base for the per-mode level rules, which are Unity components. Unity's Start
 * and Update are forwarded to the abstract OnStart and OnUpdate, so each subclass supplies its own
 * setup and per-frame logic. The other abstract members are the hooks the rest of the game calls:
 * NPC kills, player death, the statistics list, and the finish and game-over coroutines.
 * GetStarsCountForLevel turns the player's remaining HP into a star count for the finish screen.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using CyneVik.ActionShooter;

public abstract class BaseRules : MonoBehaviour
{


    void Start()
    {
        OnStart();
    }

    void Update()
    {
        OnUpdate();
    }

    /// <summary>
    /// Counts one star for each threshold 0, 20, 40 and so on, up to MAX_STARS_FOR_LEVEL
    /// thresholds, that the HP is strictly above. For example, HP 30 passes 0 and 20 for 2 stars,
    /// while HP exactly 20 gives only 1 and HP 0 gives none. When HP is within 0.1 of MAX_HP, the
    /// call also reports a full-life completion to the achievement counter, so calling it more than
    /// once reports it again.
    /// </summary>
    protected int GetStarsCountForLevel(float hpLevelLeft)
    {
        if (System.Math.Abs(hpLevelLeft - GameSettings.MAX_HP) < 0.1f)
        {
            SingletonPrefab<AchievementCounterManager>.Instance.OnCompleteLevelFullLife();
        }

        int countStar = 0;
        float condition = 20f;

        for (int i = 0; i < GameSettings.MAX_STARS_FOR_LEVEL; i++)
        {
            if (hpLevelLeft > i * condition)
                countStar++;
        }

        return countStar;
    }

    public abstract void OnStart();
    public abstract void OnUpdate();
    public abstract void OnKillAI(AI npc);

    public abstract List<CompleteStatisticLineModel> GetStatisticLevelModel(params bool[] arguments);

    public abstract void OnDeathPlayer();

    public abstract System.Collections.IEnumerator OnFinish();
    public abstract System.Collections.IEnumerator OnGameOver();

}
