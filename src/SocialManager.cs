using CyneVik.ActionShooter;
using CyneVik.GameConstructor;
using CyneVik.Utils;
using SmartLocalization;
using UnityEngine;
using UnityEngine.UI;

public class SocialManager : MonoBehaviour
{
    public const string COUNT_STARTING_APP = "COUNT_STARTING_APP";

    public GameObject containerVisibleButtons;      // Контейнер с кнопками, которые могут быть отображены после определенного количества запусков игры
    public int startingAppForRateUS = 5;            // Количество запусков игры после которого выведется кнопка Rate US



    /// <summary>
    /// The launch counter only advances while the stored count is below startingAppForRateUS, so it
    /// stops at that number (5 by default) and the buttons then stay visible.
    /// </summary>
    private void Awake()
    {
        // Предотвращаем двойной счет запуска при показе первого изображения
        if (PlayerPrefsX.GetBool("RUN_GAME", false))
        {
            int countStartingApp = PlayerPrefsX.GetInt(COUNT_STARTING_APP, 0);

            if (countStartingApp >= startingAppForRateUS)
            {
                containerVisibleButtons.SetActive(true);
            }
            else
            {
                containerVisibleButtons.SetActive(false);

                // ADD NEW COUNT STARTING
                countStartingApp++;
                PlayerPrefsX.SetInt(COUNT_STARTING_APP, countStartingApp);
            }

            // Cleared once counted, so returning to the menu in the same run is not another launch.
            PlayerPrefsX.SetBool("RUN_GAME", false);
        }
        else
        {
            containerVisibleButtons.SetActive(PlayerPrefsX.GetInt(COUNT_STARTING_APP, 0) >= startingAppForRateUS);
        }
    }

	public void Button_RateUs()
    {
        Singleton<SoundManager>.Instance.PlayMenuClickSound();
        Application.OpenURL("http://play.google.com/store/apps/details?id=" + Application.identifier);
    }

    public void Button_MoreApps()
    {
        Singleton<SoundManager>.Instance.PlayMenuClickSound();
        Application.OpenURL("http://play.google.com/store/dev?id=" + Application.companyName);
    }

    public void Button_Vk()
    {
        Singleton<SoundManager>.Instance.PlayMenuClickSound();
        Application.OpenURL(GameConstructor.Instance.vkURL);
    }

    public void Button_Facebook()
    {
        Singleton<SoundManager>.Instance.PlayMenuClickSound();
        Application.OpenURL(GameConstructor.Instance.facebookURL);
    }

    public void Button_Twitter()
    {
        Singleton<SoundManager>.Instance.PlayMenuClickSound();
        Application.OpenURL(GameConstructor.Instance.twitterURL);
    }

    public void Button_Leaderboard()
    {
        Singleton<SoundManager>.Instance.PlayMenuClickSound();
        // Leaderboard 0 is the general board; SurvivalStatistics uses indexLevel + 1 for per-level
        // boards.
        GpGames.ShowLeaderboardUI(0);
    }
}
