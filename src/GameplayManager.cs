/*
 * Sets up a level and drives its game state. Awake uses the LevelData already in the scene or
 * instantiates the selected level's prefab, clears the top UI bar, and then picks a rules
 * component and top-menu prefab from the level's levelType. Because Awake fills CurrentLevel and
 * TopMenu before the added rules component's Start runs, the rules can read and cast them in
 * OnStart. ChangeGameState is the single entry point for state changes: it opens the matching
 * window, or starts the rules' finish or game-over coroutine on this manager.
 */
using UnityEngine;
using UnityEngine.Events;
using CyneVik.ActionShooter;

public class GameplayManager : Singleton<GameplayManager>
{
    /// <summary>
    /// The current state. The rules and zones check it each frame so that they act only while it is
    /// Play.
    /// </summary>
    public GameState gameState;

    [HideInInspector]
    public LevelData CurrentLevel;
    [HideInInspector]
    public BaseRules Rules;

    /// <summary>
    /// Delays in seconds that the rules' OnFinish and OnGameOver coroutines wait before opening
    /// their result windows.
    /// </summary>
    public float delayBeforeFinish = 2;
    public float delayBeforeGameOver = 2;

    [HideInInspector]
    public TopMenu TopMenu;

    void Awake()
    {
        //== текущий уровень игры
        CurrentLevel = FindObjectOfType<LevelData>() ?? Instantiate(SingletonPrefab<LevelManager>.Instance.SelectedLevelStoreData.levelGamePrefab, Vector3.zero, Quaternion.identity);
        //== очищаем вверхнее меню
        Singleton<BaseUIController>.Instance.TopMenuRoot.transform.ClearTransform();

		// Each case adds the rules as a component on this object and loads the top menu from the
		// resource path given. A levelType with no case here leaves Rules and TopMenu null.
		switch (CurrentLevel.levelType) {
			case LevelType.KillEmAll:
				Rules = gameObject.AddComponent<BaseRules_KillAll>();
				TopMenu = SupportTools.AddChild<TopMenu_KillAll>(Singleton<BaseUIController>.Instance.TopMenuRoot, "UI/TopMenu_KillAll");
				break;
			case LevelType.KillVip:
				Rules = gameObject.AddComponent<BaseRules_KillVip>();
				TopMenu = SupportTools.AddChild<TopMenu_KillVip>(Singleton<BaseUIController>.Instance.TopMenuRoot, "UI/TopMenu_KillVip");
				break;
			case LevelType.TimerTarget:
				Rules = gameObject.AddComponent<BaseRules_TimerTarget>();
				TopMenu = SupportTools.AddChild<TopMenu_TimerTarget>(Singleton<BaseUIController>.Instance.TopMenuRoot, "UI/TopMenu_TimerTarget");
				break;
			case LevelType.WaypointTarget:
				Rules = gameObject.AddComponent<BaseRules_WaypointTarget>();
				TopMenu = SupportTools.AddChild<TopMenu_WaypointTarget>(Singleton<BaseUIController>.Instance.TopMenuRoot, "UI/TopMenu_WaypointTarget");
				break;
            case LevelType.SaveHostage:
                Rules = gameObject.AddComponent<BaseRules_Hostages>();
				TopMenu = SupportTools.AddChild<TopMenu_Hostages>(Singleton<BaseUIController>.Instance.TopMenuRoot, "UI/TopMenu_Hostages");
				break;
			case LevelType.BombPlant:
                Rules = gameObject.AddComponent<BaseRules_BombPlant>();
				TopMenu = SupportTools.AddChild<TopMenu_BombPlant>(Singleton<BaseUIController>.Instance.TopMenuRoot, "UI/TopMenu_BombPlant");
				break;
			case LevelType.BombDiffuse:
                Rules = gameObject.AddComponent<BaseRules_BombDiffuse>();
				TopMenu = SupportTools.AddChild<TopMenu_BombDiffuse>(Singleton<BaseUIController>.Instance.TopMenuRoot, "UI/TopMenu_BombDiffuse");
				break;
            case LevelType.CaptiveAlias:
                Rules = gameObject.AddComponent<BaseRules_CaptiveAlias>();
				TopMenu = SupportTools.AddChild<TopMenu_CaptiveAlias>(Singleton<BaseUIController>.Instance.TopMenuRoot, "UI/TopMenu_CapativeAlias");
				break;
            case LevelType.Survival:
                Rules = gameObject.AddComponent<BaseRules_Survival>();
				TopMenu = SupportTools.AddChild<TopMenu_Survival>(Singleton<BaseUIController>.Instance.TopMenuRoot, "UI/TopMenu_Survival");
				break;
            case LevelType.Tir:
                Rules = gameObject.AddComponent<BaseRules_Tir>();
                TopMenu = SupportTools.AddChild<TopMenu_Tir>(Singleton<BaseUIController>.Instance.TopMenuRoot, "UI/TopMenu_Tir");
                break;
		}
	}

    public void ChangeGameState(GameState state)
    {
        // Setting the same state again does nothing. This guard is what keeps OnFinish and
        // OnGameOver from running twice when several callers report the same outcome.
        if (gameState != state)
        {
            gameState = state;
            switch (gameState)
            {
                case GameState.Play:
                    Singleton<BaseUIController>.Instance.InGameWindow.OpenWindow();
                    break;
                case GameState.Pause:
                    Singleton<BaseUIController>.Instance.PauseWindow.OpenWindow();
                    break;
                case GameState.Finish:
                    // The coroutine runs on this manager, not on the rules component; its own
                    // waits then delay the finish window.
                    StartCoroutine(Rules.OnFinish());
                    break;
                case GameState.GameOver:
                    StartCoroutine(Rules.OnGameOver());
                    break;
                case GameState.Settings:
                    Singleton<BaseUIController>.Instance.SettingsWindow.OpenWindow();
                    break;
            }
        }
    }
}
