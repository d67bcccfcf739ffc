using UnityEngine;

/// <summary>
/// The level scene's UI: its windows, the player's health and armour views and the root that holds
/// the mission's top menu.
/// </summary>
public class BaseUIController : Singleton<BaseUIController>
{
    [Header("Windows")]
    public MissionInfoWindow MissionInfoWindow;
    public FinishWindow FinishWindow;
    public GameOverWindow GameOverWindow;
    public InGameWindow InGameWindow;
    public PauseWindow PauseWindow;
    public SettingsWindow SettingsWindow;
    public FinishTutorialWindow FinishTutorialWindow;
    public GameOverTutorialWindow GameOverTutorialWindow;

    [Header("Player stats")]
    public HealthStatsView HealthStatsView;
    public HealthStatsView ArmorStatsView;

    [Space]
    public GameObject TopMenuRoot;
}
