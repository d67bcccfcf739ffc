/*
 * A language-picker popup that settles on a language code at startup, applies it, saves it under
 * "SET_LANGUAGE_CODE" and sets the six toggles to match. Each toggle handler reacts only when its
 * toggle turns on: it switches the language through LocalizationManager and saves the new code.
 * Button_Play closes the popup and moves the menu to the main menu state.
 */
using SmartLocalization;
using UnityEngine;
using UnityEngine.UI;

public class ChooseLanguageWindow : WindowPopup
{
    public Toggle rusToggle;
    public Toggle engToggle;
    public Toggle arToggle;
    public Toggle zhCnToggle;
    public Toggle koToggle;
    public Toggle ptToggle;

    /// <summary>
    /// A saved language wins over the device culture; with no saved code and no supported device
    /// culture the choice is "en".
    /// </summary>
    private void Awake()
    {
        var culture = LanguageManager.Instance.GetDeviceCultureIfSupported();
        // GetString returns the saved code if one exists, so the device culture and "en" are only
        // fallbacks for a first launch.
        var langCode = PlayerPrefsX.GetString("SET_LANGUAGE_CODE", culture != null ? culture.languageCode : "en");
        LanguageManager.Instance.defaultLanguage = langCode;
        LanguageManager.Instance.ChangeLanguage(langCode);

        // Writing the code back means later reads of the key find a value even when it came from
        // the device culture or the "en" default.
        PlayerPrefsX.SetString("SET_LANGUAGE_CODE", langCode);

        // This reads back the value just written, so langString equals langCode. A code outside
        // the six listed here leaves every toggle off.
        var langString = PlayerPrefsX.GetString("SET_LANGUAGE_CODE", "en");
        rusToggle.isOn = langString == "ru";
        engToggle.isOn = langString == "en";
        arToggle.isOn = langString == "ar";
        zhCnToggle.isOn = langString == "zh-CN";
        koToggle.isOn = langString == "ko";
        ptToggle.isOn = langString == "pt";
    }

    public void Toggle_En(bool isOn)
    {
        // A toggle that is switched off also calls its handler with false; ignoring that call
        // means only the newly selected language is applied and saved.
        if (isOn)
        {
            Singleton<LocalizationManager>.Instance.ChangeLang("en");
            PlayerPrefsX.SetString("SET_LANGUAGE_CODE", "en");
        }
    }

    public void Toggle_Ru(bool isOn)
    {
        if (isOn)
        {
            Singleton<LocalizationManager>.Instance.ChangeLang("ru");
            PlayerPrefsX.SetString("SET_LANGUAGE_CODE", "ru");
        }
    }

    public void Toggle_Ar(bool isOn)
    {
        if (isOn)
        {
            Singleton<LocalizationManager>.Instance.ChangeLang("ar");
            PlayerPrefsX.SetString("SET_LANGUAGE_CODE", "ar");
        }
    }

    public void Toggle_Ko(bool isOn)
    {
        if (isOn)
        {
            Singleton<LocalizationManager>.Instance.ChangeLang("ko");
            PlayerPrefsX.SetString("SET_LANGUAGE_CODE", "ko");
        }
    }

    public void Toggle_Zh_CN(bool isOn)
    {
        if (isOn)
        {
            Singleton<LocalizationManager>.Instance.ChangeLang("zh-CN");
            PlayerPrefsX.SetString("SET_LANGUAGE_CODE", "zh-CN");
        }
    }

    public void Toggle_Pt(bool isOn)
    {
        if (isOn)
        {
            Singleton<LocalizationManager>.Instance.ChangeLang("pt");
            PlayerPrefsX.SetString("SET_LANGUAGE_CODE", "pt");
        }
    }

    public void Button_Play()
    {
        Singleton<SoundManager>.Instance.PlayMenuClickSound();

        CloseWindow();
        // The main-menu state change comes after CloseWindow, so this popup is already closed when
        // the next menu opens.
        Singleton<MenuManager>.Instance.ChangeState(MenuState.MainMenu);
    }
}
