// Stand-in for Smart Localization, the localization library: languages are JSON maps of key to
// text under Resources/Localization/<code>.json.
using System.Collections.Generic;
using System.Globalization;
using Newtonsoft.Json;
using UnityEngine;

namespace SmartLocalization
{
    public class SmartCultureInfo
    {
        public string languageCode;

        public SmartCultureInfo(string languageCode)
        {
            this.languageCode = languageCode;
        }
    }

    public class LanguageManager : MonoBehaviour
    {
        public delegate void ChangeLanguageEventHandler(LanguageManager thisLanguageManager);

        static LanguageManager s_Instance;

        public string defaultLanguage;
        public event ChangeLanguageEventHandler OnChangeLanguage;

        Dictionary<string, string> texts;

        public static bool HasInstance
        {
            get { return s_Instance != null; }
        }

        // Made on first use, and made again after the engine destroyed it.
        public static LanguageManager Instance
        {
            get
            {
                if (s_Instance == null)
                {
                    var go = new GameObject("LanguageManager");
                    s_Instance = go.AddComponent<LanguageManager>();
                    DontDestroyOnLoad(go);
                }
                return s_Instance;
            }
        }

        static Dictionary<string, string> Load(string code)
        {
            var asset = Resources.Load<TextAsset>("Localization/" + code);
            if (asset == null) return null;
            try
            {
                return JsonConvert.DeserializeObject<Dictionary<string, string>>(asset.text);
            }
            catch (JsonException e)
            {
                Debug.LogError("LanguageManager: bad language file " + code + ": " + e.Message);
                return null;
            }
        }

        // The machine's UI culture by full name (zh-CN), else by its two letters, when a file exists.
        public SmartCultureInfo GetDeviceCultureIfSupported()
        {
            var culture = CultureInfo.CurrentUICulture;
            foreach (var code in new[] { culture.Name, culture.TwoLetterISOLanguageName })
            {
                if (!string.IsNullOrEmpty(code) && Resources.Load<TextAsset>("Localization/" + code) != null)
                    return new SmartCultureInfo(code);
            }
            return null;
        }

        public void ChangeLanguage(string languageCode)
        {
            var loaded = string.IsNullOrEmpty(languageCode) ? null : Load(languageCode);
            if (loaded == null)
            {
                Debug.LogError("LanguageManager: language not supported: " + languageCode);
                return;
            }
            texts = loaded;
            if (OnChangeLanguage != null) OnChangeLanguage(this);
        }

        // Null for a missing key or while no language is loaded.
        public string GetTextValue(string key)
        {
            string value;
            return texts != null && key != null && texts.TryGetValue(key, out value) ? value : null;
        }
    }
}
