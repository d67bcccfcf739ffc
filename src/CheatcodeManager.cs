/*
 * Debug shortcuts for progress. When Godmode.AmIGod() returns true or programGodMode is set, Awake
 * adds 9999999 score and unlocks every campaign level. After that, Update watches three
 * configurable keys each frame: by default W adds 10000 score, E unlocks every campaign level, and
 * H finishes the current level.
 */
using CyneVik.Utils;
using UnityEngine;

public class CheatcodeManager : SingletonPrefab<CheatcodeManager>
{
    public bool programGodMode;

    public KeyCode addMoney = KeyCode.W;                // get money
    public KeyCode unlockAllLevels = KeyCode.E;         // unlock levels in campaigns
    public KeyCode completeLevel = KeyCode.H;           // complite current level

    protected override void Awake()
    {
        base.Awake();

        if (Godmode.AmIGod() || programGodMode)
        {
            ScoreManager.AddScore(9999999);

            for (int i = 0; i < LevelManager.Instance.GetCountLevelsBy(GameType.Campagin); i++)
            {
                LevelManager.Instance.UnlockLevel(GameType.Campagin, i);
            }
        }
    }

    private void Update()
    {
        if (Input.GetKeyUp(addMoney))
        {
            ScoreManager.AddScore(10000);
        }

        if (Input.GetKeyUp(unlockAllLevels))
        {
            for (int i = 0; i < LevelManager.Instance.GetCountLevelsBy(GameType.Campagin); i++)
            {
                LevelManager.Instance.UnlockLevel(GameType.Campagin, i);
            }
        }

        // The instance check comes first, so the finish key does nothing while no GameplayManager
        // instance exists.
        if (Singleton<GameplayManager>.Instance && Input.GetKeyUp(completeLevel))
        {
            Singleton<GameplayManager>.Instance.ChangeGameState(GameState.Finish);
        }
    }
}
