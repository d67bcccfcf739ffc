/*
 * Holds the training level's hostage zone and grenade setup. OnCompleteTutorial reports the
 * training achievement and then switches the game to Finish.
 */
using UnityEngine;
using CyneVik.ActionShooter;

public class LevelData_Tir : LevelData
{
    public HostageSavingZone HostageSavingZone;
    public SpawnerGun grenadeSpawner;
    public RoomController grenadeRoomController;

    public void OnCompleteTutorial()
    {
        SingletonPrefab<AchievementCounterManager>.Instance.OnCompleteTraining();
        // The achievement is reported before the state change, which starts the active rules'
        // OnFinish coroutine.
        Singleton<GameplayManager>.Instance.ChangeGameState(GameState.Finish);
    }
}
