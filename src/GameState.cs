/*
 * Enumerates game states, from None through play, pause, end screens and settings.
 */
using UnityEngine;

public enum GameState
{
    None,
    MissionInfo,
    Play,
    Pause,
    Finish,
    GameOver,
    Settings
}
