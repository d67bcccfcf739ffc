/*
 * Drives the main menu as one state value: each change opens the window for the new state, and
 * Start picks the first state from a flag set by LevelManager.LoadMainMenu.
 */
using System;
using UnityEngine;

public class MenuManager : Singleton<MenuManager>
{
    public MenuState menuState;
	public MenuWindows menuWindows;

    // Go to menu
    private void Start()
    {
        // The flag is cleared after use, so only the first menu load after leaving a game skips
        // the language screen.
        bool exitFromGame = PlayerPrefsX.GetBool("EXIT_FROM_GAME", false);

        if (exitFromGame)
        {
            ChangeState(MenuState.MainMenu);
            PlayerPrefsX.SetBool("EXIT_FROM_GAME", false);
        }
        else
        {
            ChangeState(MenuState.ChooseLanguage);
        }
    }

    // Сменить состояние главного меню
    public void ChangeState(MenuState _state)
    {
        // A state equal to the current one is ignored, so the inspector value of menuState must
        // differ from the state Start picks, or that window will not open. None opens nothing, and
        // unknown values throw.
        if (menuState != _state)
        {
            menuState = _state;

            switch (menuState)
            {
                case MenuState.None:
                    break;

                case MenuState.ChooseLanguage:
					menuWindows.ChooseLanguageWindow.OpenWindow();
                    break;

                case MenuState.MainMenu:
					menuWindows.MainMenuWindow.OpenWindow();
                    break;

                case MenuState.SelectLevel:
					menuWindows.SelectLevelWindow.OpenWindow();
                    break;

			    case MenuState.Inventory:
				    menuWindows.InventoryWindow.OpenWindow();
				    break;

                case MenuState.Settings:
					menuWindows.SettingsWindow.OpenWindow();
                    break;

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }

}
