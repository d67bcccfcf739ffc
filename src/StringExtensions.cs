/*
 * Looks up a key's text in the current language via LanguageManager.
 */
using UnityEngine;

public static class StringExtensions{

    public static string Localize(this string key)
    {
        return SmartLocalization.LanguageManager.Instance.GetTextValue(key);
    }
}
