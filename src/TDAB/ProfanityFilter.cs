/*
 * Checks a player-chosen name against a short list of rude words. Letters standing in for others
 * ("5h1t") are read as the letters they imitate. Check is true when the text is clean.
 */
using System.Linq;
using System.Text;

namespace TDAB
{
    public static class ProfanityFilter
    {
        /// <summary>
        /// Rude anywhere in a word, so "fooshit" fails too.
        /// </summary>
        private static readonly string[] anywhere =
        {
            "fuck", "shit", "cunt", "bitch", "whore", "slut", "bastard", "wank", "twat", "bollock", "nigg", "fag"
        };

        /// <summary>
        /// Rude only as a whole word, since they hide inside harmless words ("class", "dickens").
        /// </summary>
        private static readonly string[] wholeWord =
        {
            "ass", "arse", "damn", "crap", "dick", "piss", "cock", "tits", "prick", "poo", "poop"
        };

        public static bool Check(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return true;
            }

            string plain = Normalise(text);
            string[] words = plain.Split(' ').Where(w => w.Length > 0).ToArray();
            string joined = string.Concat(words);

            if (anywhere.Any(bad => joined.Contains(bad)))
            {
                return false;
            }

            return !words.Any(word => wholeWord.Contains(word)) && !wholeWord.Contains(joined);
        }

        /// <summary>
        /// Lower case, look-alike digits and signs turned into letters, anything else a space.
        /// </summary>
        private static string Normalise(string text)
        {
            StringBuilder result = new StringBuilder(text.Length);
            foreach (char c in text.ToLowerInvariant())
            {
                switch (c)
                {
                    case '0': result.Append('o'); break;
                    case '1': case '!': result.Append('i'); break;
                    case '3': result.Append('e'); break;
                    case '4': case '@': result.Append('a'); break;
                    case '5': case '$': result.Append('s'); break;
                    case '7': result.Append('t'); break;
                    default: result.Append(char.IsLetter(c) ? c : ' '); break;
                }
            }
            return result.ToString();
        }
    }
}
