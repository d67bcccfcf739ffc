using SmartLocalization;
using UnityEngine;

public class LocalizationManager : Singleton<LocalizationManager>
{
    private void Awake()
    {
        // The saved language wins; else the device language when it is supported, else English.
        SmartCultureInfo deviceCulture = LanguageManager.Instance.GetDeviceCultureIfSupported();

        string lngCode = PlayerPrefsX.GetString("SET_LANGUAGE_CODE", deviceCulture != null ? deviceCulture.languageCode : "en");
        LanguageManager.Instance.defaultLanguage = lngCode;
        LanguageManager.Instance.ChangeLanguage(lngCode);
    }

    // Change language
    public void ChangeLang(string langCode)
    {
        LanguageManager.Instance.ChangeLanguage(langCode);
        LanguageManager.Instance.defaultLanguage = langCode;
    }
}
