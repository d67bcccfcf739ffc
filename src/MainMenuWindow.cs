/*
 * The main menu popup. On Awake it shows the social-link panel and a button only for each of the
 * VK, Twitter and Facebook URLs that GameConstructor has set. It also shows the player's total
 * score. Campaign and Survival set the game type and go to level selection. The third mode sets
 * its game type, picks level 0 and loads that level directly.
 */
using System;
using CyneVik;
using CyneVik.Ads;
using CyneVik.GameConstructor;
using SmartLocalization;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class MainMenuWindow : WindowPopup
{
    [Space]
    public GameObject socialLinkPanel;
    public GameObject vkButton;
    public GameObject twitterButton;
    public GameObject facebookButton;
    [Space]
    public Text totalScorePlayer;

    private void Awake()
    {
        bool smVk = !String.IsNullOrEmpty(SingletonPrefab<GameConstructor>.Instance.vkURL);
        bool smTwitter = !String.IsNullOrEmpty(SingletonPrefab<GameConstructor>.Instance.twitterURL);
        bool smFacebook = !String.IsNullOrEmpty(SingletonPrefab<GameConstructor>.Instance.facebookURL);

        // If all three URLs are empty, the whole panel is hidden and the individual buttons are
        // left as they are.
        if (!smVk && !smTwitter && !smFacebook)
        {
            socialLinkPanel.SetActive(false);
        }
        else
        {
            socialLinkPanel.SetActive(true);

            vkButton.SetActive(smVk);
            twitterButton.SetActive(smTwitter);
            facebookButton.SetActive(smFacebook);
        }

        // The score is read only in Awake, so it is not refreshed when the window is reopened
        // later.
        totalScorePlayer.text = ScoreManager.GetTotalScore().ToString();
    }


    public void Button_Campagin()
    {
        Singleton<SoundManager>.Instance.PlayMenuClickSound();

        CloseWindow();
        // GameType is set before the state change so level selection sees the chosen mode.
        LevelManager.GameType = GameType.Campagin;
        Singleton<MenuManager>.Instance.ChangeState(MenuState.SelectLevel);
    }

    public void Button_Survival()
    {
        Singleton<SoundManager>.Instance.PlayMenuClickSound();

        CloseWindow();
        LevelManager.GameType = GameType.Survival;
        Singleton<MenuManager>.Instance.ChangeState(MenuState.SelectLevel);
    }

    public void Button_Tir()
    {
        Singleton<SoundManager>.Instance.PlayStartLevelSound();

        CloseWindow();
        LevelManager.GameType = GameType.Tir;
        // This mode skips level selection, which is why it plays the start-level sound instead of
        // the menu click.
        SingletonPrefab<LevelManager>.Instance.SelectedLevel = 0;
        SingletonPrefab<LevelManager>.Instance.LoadSelectedLevel();
    }

    public void Button_Settings()
    {
        Singleton<SoundManager>.Instance.PlayMenuClickSound();

        CloseWindow();
        Singleton<MenuManager>.Instance.ChangeState(MenuState.Settings);
    }

    public void Button_QuitGame()
    {
        Singleton<SoundManager>.Instance.PlayMenuClickSound();
        // Quitting itself is not done here; this only plays the click sound and calls
        // AdManager.ShowBeforeExit.
        AdManager.Instance.ShowBeforeExit();
    }
}
