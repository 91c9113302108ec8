// Stand-in for Lean Localization: the phrase table of the current language, read from
// Resources/Localization/<language> as "KEY = text" lines ("\n" in a text is a line break);
// an object phrase's text is the name of its scene object.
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
        /// The loaded scene's object (active or not) named by the current language's phrase, as the
        /// phrase files bind a phrase to one object per language; null when there is none.
        /// </summary>
        public static UnityEngine.Object GetTranslationObject(string key)
        {
            var name = GetTranslationText(key);
            foreach (var go in StandInWorld.GameObjects)
                if (name != null && !go.destroyedFlag && !go.isAsset && go.name == name)
                    return go;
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
