// Replacement for the Easy Save 2 add-on: values kept by key in es2.txt in the save folder
// (Application.persistentDataPath), written at each save, so progress survives a restart; a new
// folder is a first run.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public static class ES2
{
    static Dictionary<string, string> _Values;
    static string _Path;

    static Dictionary<string, string> Values()
    {
        string path = Path.Combine(Application.persistentDataPath, "es2.txt");
        if (_Values == null || _Path != path)
        {
            _Path = path;
            _Values = new Dictionary<string, string>();
            if (File.Exists(path))
                foreach (string line in File.ReadAllLines(path))
                {
                    int tab = line.IndexOf('\t');
                    if (tab > 0) _Values[line.Substring(0, tab)] = Uri.UnescapeDataString(line.Substring(tab + 1));
                }
        }
        return _Values;
    }

    public static void Save<T>(T data, string identifier)
    {
        Values()[identifier] = Convert.ToString(data, CultureInfo.InvariantCulture);
        File.WriteAllLines(_Path, _Values.Select(p => p.Key + "\t" + Uri.EscapeDataString(p.Value)));
    }

    public static T Load<T>(string identifier)
    {
        if (!Values().TryGetValue(identifier, out string text))
            throw new KeyNotFoundException("ES2: no data saved under " + identifier);
        return (T)Convert.ChangeType(text, typeof(T), CultureInfo.InvariantCulture);
    }

    public static bool Exists(string identifier) { return Values().ContainsKey(identifier); }
}
