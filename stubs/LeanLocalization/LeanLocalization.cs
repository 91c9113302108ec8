// Stand-in for Lean Localization: the phrase table of the current language, read from
// Resources/Localization/<language> as "KEY = text" lines ("\n" in a text is a line break).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Lean.Localization
{
    public class LeanLocalization
    {
        public static event Action OnLocalizationChanged;

        private static string _currentLanguage;
        private static Dictionary<string, string> _phrases = new Dictionary<string, string>();

        /// <summary>
        /// Setting it loads that language's phrases and raises OnLocalizationChanged.
        /// </summary>
        public static string CurrentLanguage
        {
            get { return _currentLanguage; }
            set
            {
                _currentLanguage = value;
                _phrases = LoadPhrases(value);
                if (OnLocalizationChanged != null)
                    OnLocalizationChanged();
            }
        }

        /// <summary>
        /// Null when the current language has no such phrase.
        /// </summary>
        public static string GetTranslationText(string key)
        {
            string text;
            return key != null && _phrases.TryGetValue(key, out text) ? text : null;
        }

        /// <summary>
        /// No object phrases are shipped, so this is always null.
        /// </summary>
        public static UnityEngine.Object GetTranslationObject(string key)
        {
            return null;
        }

        private static Dictionary<string, string> LoadPhrases(string language)
        {
            var phrases = new Dictionary<string, string>();
            var asset = language == null ? null : Resources.Load<TextAsset>("Localization/" + language);
            if (asset == null) return phrases;
            foreach (var line in asset.text.Split('\n'))
            {
                var split = line.IndexOf(" = ", StringComparison.Ordinal);
                if (split <= 0) continue;
                phrases[line.Substring(0, split).Trim()] = line.Substring(split + 3).TrimEnd('\r').Replace("\\n", "\n");
            }
            return phrases;
        }
    }
}
