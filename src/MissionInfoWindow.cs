/*
 * A mission briefing popup that opens after a one-second delay, pauses the game while shown, and
 * resumes the game when closed. Ok closes it and puts gameplay into the Play state.
 */
using System.Collections;
using CyneVik;
using CyneVik.Ads;
using SmartLocalization;
using UnityEngine;
using UnityEngine.UI;

public class MissionInfoWindow : WindowPopup
{
    [Space(10)]
    public Text titleMissionText;
    public Text descriptionText;
    public Text titleText;

    public override void CloseWindow()
    {
        base.CloseWindow();
        // Setting timeScale back to 1 undoes the pause made when the window opened.
        Time.timeScale = 1;
    }

    public void OpenWindow(string titleMission, string description)
    {
        StartCoroutine(OpenWindowDelay(1f, titleMission, description));
    }

    private IEnumerator OpenWindowDelay(float delay, string titleMission, string description)
    {
        // The ad is shown when the "ENABLE_ADS" flag is true or was never saved.
        if (PlayerPrefsX.GetBool("ENABLE_ADS", true))
            AdManager.Instance.ShowFull(null, null);

        // WaitForSeconds counts scaled time, so the delay runs before timeScale is set to 0 just
        // below.
        yield return new WaitForSeconds(delay);

        Time.timeScale = 0f;
        // SelectedLevel is zero-based, so level 0 is titled as mission 1.
        titleText.text = string.Format("{0} {1}", LanguageManager.Instance.GetTextValue("Menu.Mission"), SingletonPrefab<LevelManager>.Instance.SelectedLevel + 1);
        titleMissionText.text = string.Format("\"{0}\"", titleMission);
        descriptionText.text = description;
        base.OpenWindow();
    }

    public void Button_Ok()
    {
        Singleton<SoundManager>.Instance.PlayMenuClickSound();
        CloseWindow();
        Singleton<GameplayManager>.Instance.ChangeGameState(GameState.Play);
    }
}
