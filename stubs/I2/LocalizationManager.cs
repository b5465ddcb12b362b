// Stand-in for I2 Localization's LocalizationManager (I2.Loc, Inter Illusion): terms read from Resources/I2Languages.csv (header "Key,<language>,...", one row per term).
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace I2.Loc
{
    public static class LocalizationManager
    {
        static List<string> languages;
        static Dictionary<string, string[]> terms;
        static string currentLanguage;

        // The language terms are read in: the first column of the table until set.
        // Setting it to a language the table lacks does nothing; a change re-localizes every Localize.
        public static string CurrentLanguage
        {
            get
            {
                Load();
                return currentLanguage;
            }
            set
            {
                Load();
                string language = languages.Find(l => string.Equals(l, value, StringComparison.OrdinalIgnoreCase));
                if (language == null || language == currentLanguage) return;
                currentLanguage = language;
                foreach (var localize in UnityEngine.Object.FindObjectsOfType<Localize>())
                {
                    localize.OnLocalize();
                }
            }
        }

        // True for a language written right to left (none of the game's languages is).
        public static bool IsRight2Left
        {
            get
            {
                string language = CurrentLanguage;
                return language == "Arabic" || language == "Hebrew" || language == "Persian" || language == "Urdu";
            }
        }

        // The table's languages in column order (none is disabled here).
        public static List<string> GetAllLanguages(bool SkipDisabled = true)
        {
            Load();
            return new List<string>(languages);
        }

        // The term's text in the current language, or in the table's first (main) language where that one has none;
        // null when the term is missing. Right-to-left reshaping is not done by this stand-in, so the other arguments change nothing.
        public static string GetTermTranslation(string Term, bool FixForRTL = true, int maxLineLengthForRTL = 0, bool ignoreNumbers = true)
        {
            Load();
            if (Term == null || !terms.TryGetValue(Term, out var row)) return null;
            int column = languages.IndexOf(currentLanguage);
            string text = column >= 0 && column < row.Length && row[column].Length > 0 ? row[column] : row.Length > 0 ? row[0] : "";
            return text.Length > 0 ? text : null;
        }

        // Reads the table once, at first use (and again after a player reset, back on the first language).
        static void Load()
        {
            if (terms != null) return;
            StandIn.Player.OnReset -= Unload;
            StandIn.Player.OnReset += Unload;
            languages = new List<string>();
            terms = new Dictionary<string, string[]>();
            var asset = Resources.Load<TextAsset>("I2Languages");
            List<List<string>> rows = asset != null ? ParseCsv(asset.text) : new List<List<string>>();
            if (rows.Count > 0)
            {
                for (int i = 1; i < rows[0].Count; i++) languages.Add(rows[0][i].Trim());
            }
            for (int r = 1; r < rows.Count; r++)
            {
                var row = rows[r];
                if (row.Count == 0 || row[0].Length == 0) continue;
                var values = new string[languages.Count];
                for (int i = 0; i < values.Length; i++) values[i] = i + 1 < row.Count ? row[i + 1] : "";
                terms[row[0]] = values;
            }
            currentLanguage = languages.Count > 0 ? languages[0] : "English";
        }

        static void Unload()
        {
            terms = null;
        }

        // Comma-separated rows; a field in double quotes may hold commas, line breaks and "" for a quote.
        static List<List<string>> ParseCsv(string text)
        {
            var rows = new List<List<string>>();
            var row = new List<string>();
            var field = new StringBuilder();
            bool quoted = false;
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (quoted)
                {
                    if (c != '"') field.Append(c);
                    else if (i + 1 < text.Length && text[i + 1] == '"') { field.Append('"'); i++; }
                    else quoted = false;
                }
                else if (c == '"') quoted = true;
                else if (c == ',') { row.Add(field.ToString()); field.Clear(); }
                else if (c == '\n' || c == '\r')
                {
                    if (c == '\r' && i + 1 < text.Length && text[i + 1] == '\n') i++;
                    row.Add(field.ToString());
                    field.Clear();
                    rows.Add(row);
                    row = new List<string>();
                }
                else field.Append(c);
            }
            if (field.Length > 0 || row.Count > 0)
            {
                row.Add(field.ToString());
                rows.Add(row);
            }
            return rows;
        }
    }
}
