using SmartLocalization;
using UnityEngine;

public class LocalizationManager : Singleton<LocalizationManager>
{
    private void Awake()
    {
        // The saved language wins; else the device language when it is supported, else English.
        SmartCultureInfo deviceCulture = LanguageManager.Instance.GetDeviceCultureIfSupported();

        if (deviceCulture != null)
        {
            string lngCode = PlayerPrefsX.GetString("SET_LANGUAGE_CODE", deviceCulture.languageCode);
            LanguageManager.Instance.defaultLanguage = lngCode;
            LanguageManager.Instance.ChangeLanguage(lngCode);
        }
        else     // Default language
        {
            string lngCode = PlayerPrefsX.GetString("SET_LANGUAGE_CODE", "en");
            LanguageManager.Instance.defaultLanguage = lngCode;
            LanguageManager.Instance.ChangeLanguage(lngCode);
        }
    }

    // Change language
    public void ChangeLang(string langCode)
    {
        LanguageManager.Instance.ChangeLanguage(langCode);
        LanguageManager.Instance.defaultLanguage = langCode;
    }
}
