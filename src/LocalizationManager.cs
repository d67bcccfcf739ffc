using SmartLocalization;
using UnityEngine;

public class LocalizationManager : Singleton<LocalizationManager>
{
    private void Awake()
    {
        // The saved language wins; the device language is used only when nothing is saved and the
        // device culture is supported.
        SmartCultureInfo deviceCulture = LanguageManager.Instance.GetDeviceCultureIfSupported();

        if (deviceCulture != null)
        {
            string lngCode = PlayerPrefsX.GetString("SET_LANGUAGE_CODE", deviceCulture.languageCode);
            LanguageManager.Instance.defaultLanguage = lngCode;
            LanguageManager.Instance.ChangeLanguage(lngCode);
        }
        else     // Default language
        {
            // Unsupported device culture always forces English, even if a language was saved.
            LanguageManager.Instance.defaultLanguage = "en";
            LanguageManager.Instance.ChangeLanguage("en");
        }
    }

    // Change language
    public void ChangeLang(string langCode)
    {
        LanguageManager.Instance.ChangeLanguage(langCode);
        LanguageManager.Instance.defaultLanguage = langCode;
    }
}
