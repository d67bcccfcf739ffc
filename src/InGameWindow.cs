/*
 * HUD window whose pause button hides the HUD and switches gameplay to the Pause state.
 */
using UnityEngine;
using UnityEngine.UI;

public class InGameWindow : WindowPopup 
{
	public void Button_PauseGame()
    {
        Singleton<SoundManager>.Instance.PlayMenuClickSound();

        CloseWindow();

        Singleton<GameplayManager>.Instance.ChangeGameState(GameState.Pause);
    }
}
