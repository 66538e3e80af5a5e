// Replacement for the I2 Localization add-on: the text of a term comes from I2Languages.txt beside
// the game (plain "TERM<TAB>English text" lines, "\n" for a line break); a missing term is logged
// as an error.
using System;
using System.Collections.Generic;
using System.IO;

namespace I2.Loc
{
    public static class ScriptLocalization
    {
        static Dictionary<string, string> _Terms;

        public static string Get(string Term)
        {
            if (_Terms == null)
            {
                _Terms = new Dictionary<string, string>();
                string path = Path.Combine(AppContext.BaseDirectory, "I2Languages.txt");
                if (File.Exists(path))
                    foreach (string line in File.ReadAllLines(path))
                    {
                        int tab = line.IndexOf('\t');
                        if (tab > 0) _Terms[line.Substring(0, tab)] = line.Substring(tab + 1).Replace("\\n", "\n");
                    }
            }
            if (_Terms.TryGetValue(Term, out string text)) return text;
            UnityEngine.Debug.LogError("Localization term not found: " + Term);
            return null;
        }
    }
}
