/*
 * Asset holding the level entries for the three modes. Each entry names its scene, prefab, coin
 * award and always-unlocked flag, and holds its per-language descriptions.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelStore : ScriptableObject
{
    public List<LevelStoreData> survivalList;
    public List<LevelStoreData> tirList;
    public List<LevelStoreData> campaginList;
}

[System.Serializable]
public class LevelStoreData
{
    public LevelData levelGamePrefab;
    public string sceneName;
    public int awardedCoins;
    public bool unlockedAlways;

    [Header("Описание миссии")]
    public LanguageDescription[] languageDescriptions;

    // Get text of description level for current language
    public string GetDescription(bool isFull = false)
    {
        // Uses the language code saved under SET_LANGUAGE_CODE, defaulting to "en". The first
        // entry with that code wins, and when nothing matches the result is an empty string.
        string langCode = PlayerPrefsX.GetString("SET_LANGUAGE_CODE", "en");

        for(int i = 0; i < languageDescriptions.Length; i++) {
            if (languageDescriptions [i].langCode == langCode) {
				return !isFull ? languageDescriptions [i].description : languageDescriptions [i].fullDescription;
            }
        }

        return string.Empty;
    }
}
