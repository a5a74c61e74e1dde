// Stand-in for I2 Localization: terms in the languages of one data file (Resources/I2Languages.json), the current
// language kept in PlayerPrefs "I2 Language", and the translation service (which knows only the texts of the data file).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace I2.Loc
{
    /// <summary>The data file: the languages and, for each term, its text in each language in that order.</summary>
    public class LanguageData : ScriptableObject
    {
        [Serializable] public class Language { public string Name, Code; }
        [Serializable] public class Term { public string Key; public string[] Texts; }
        public Language[] Languages = new Language[0];
        public Term[] Terms = new Term[0];
    }

    public static class LocalizationManager
    {
        const string PrefsKey = "I2 Language";
        static LanguageData source;
        static Dictionary<string, string[]> terms;

        static LocalizationManager() { Engine.Resetting += () => { source = null; terms = null; }; }

        static LanguageData Source
        {
            get
            {
                if (source == null) UpdateSources();
                return source;
            }
        }

        /// <summary>Reads the data file again.</summary>
        public static void UpdateSources()
        {
            source = Resources.Load<LanguageData>("I2Languages");
            terms = source.Terms.ToDictionary(t => t.Key, t => t.Texts);
        }

        public static List<string> GetAllLanguages(bool skipDisabled = true) => Source.Languages.Select(l => l.Name).ToList();

        static int Index
        {
            get
            {
                int i = Array.FindIndex(Source.Languages, l => l.Name == PlayerPrefs.GetString(PrefsKey, ""));
                return i < 0 ? 0 : i;
            }
        }

        /// <summary>The language chosen (kept in PlayerPrefs), else the first one; only a change is kept, and a language
        /// not in the data is ignored.</summary>
        public static string CurrentLanguage
        {
            get { return Source.Languages[Index].Name; }
            set { if (value != CurrentLanguage && Source.Languages.Any(l => l.Name == value)) PlayerPrefs.SetString(PrefsKey, value); }
        }

        public static string CurrentLanguageCode => Source.Languages[Index].Code;

        /// <summary>The term's text in the current language; a missing term gives the term itself.</summary>
        internal static string Translate(string term) => Source != null && terms.TryGetValue(term, out string[] texts) ? texts[Index] : term;

        /// <summary>The text in the language of that code, where a term has exactly this text in some language; else the text.</summary>
        internal static string TextIn(string text, string code)
        {
            int to = Array.FindIndex(Source.Languages, l => l.Code == code);
            LanguageData.Term term = to < 0 ? null : Source.Terms.FirstOrDefault(t => Array.IndexOf(t.Texts, text) >= 0 && to < t.Texts.Length);
            return term != null ? term.Texts[to] : text;
        }
    }

    public static class ScriptLocalization
    {
        public static string Get(string Term) => LocalizationManager.Translate(Term);
    }

    public static class GoogleTranslation
    {
        /// <summary>No service is reached: the callback gets the text in the target language where the localization data
        /// holds this exact text in some language, else the text as it is.</summary>
        public static void Translate(string text, string LanguageCodeFrom, string LanguageCodeTo, Action<string> OnTranslationReady) =>
            OnTranslationReady(LocalizationManager.TextIn(text, LanguageCodeTo));
    }
}
