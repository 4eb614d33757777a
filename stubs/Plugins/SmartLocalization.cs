// Replacement of the SmartLocalization language manager: the calls the game makes, written from
// its callers. Each language is a resx file, Localization/Language.<code>.resx, under Resources.
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

namespace SmartLocalization
{
    /// <summary>
    /// One lazily made manager holds a key-to-text table that each successful Read replaces whole;
    /// the first access reads "en", and OnChangeLanguage fires only after a new file has loaded.
    /// </summary>
    public delegate void ChangeLanguageEventHandler(LanguageManager thisLanguageManager);

    public class LanguageManager
    {
        static LanguageManager instance;
        Dictionary<string, string> texts = new Dictionary<string, string>();

        public event ChangeLanguageEventHandler OnChangeLanguage;

        public static bool HasInstance { get { return instance != null; } }
        public static LanguageManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new LanguageManager();
                    instance.Read("en");
                }
                return instance;
            }
        }

        bool Read(string code)
        {
            TextAsset file = Resources.Load<TextAsset>("Localization/Language." + code);
            if (file == null) return false;
            XmlDocument doc = new XmlDocument { XmlResolver = null };
            doc.LoadXml(file.text);
            Dictionary<string, string> read = new Dictionary<string, string>();
            foreach (XmlElement data in doc.GetElementsByTagName("data"))
                read[data.GetAttribute("name")] = data["value"] != null ? data["value"].InnerText : string.Empty;
            texts = read;
            return true;
        }

        /// <summary>An unknown code logs an error and keeps the current language.</summary>
        public void ChangeLanguage(string languageCode)
        {
            if (!Read(languageCode))
            {
                Debug.LogError("LanguageManager: no language file for " + languageCode);
                return;
            }
            OnChangeLanguage?.Invoke(this);
        }

        public string GetTextValue(string key)
        {
            string value;
            if (texts.TryGetValue(key, out value)) return value;
            Debug.LogError("LanguageManager: no text for " + key);
            return null;
        }
    }
}
