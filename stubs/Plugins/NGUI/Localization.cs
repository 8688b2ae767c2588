// Stands in for NGUI's Localization: Get looks a key up in the TextAsset Resources/Localization, a CSV whose
// first line is "KEY,English" and each further line "KEY,text" (text may be quoted, "" inside quotes is ").
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static class Localization
{
    private static Dictionary<string, string> _texts;

    /// <summary>The English text of key, or the key itself when it has none.</summary>
    public static string Get(string key)
    {
        if (_texts == null)
        {
            var asset = Resources.Load("Localization") as TextAsset;
            if (asset == null) return key;
            _texts = new Dictionary<string, string>();
            var rows = ReadCsv(asset.text);
            for (int i = 1; i < rows.Count; i++)
            {
                if (rows[i].Count > 1) _texts[rows[i][0]] = rows[i][1];
            }
        }
        string text;
        return _texts.TryGetValue(key, out text) ? text : key;
    }

    private static List<List<string>> ReadCsv(string csv)
    {
        var rows = new List<List<string>>();
        var row = new List<string>();
        var field = new StringBuilder();
        bool quoted = false;
        for (int i = 0; i < csv.Length; i++)
        {
            char c = csv[i];
            if (quoted)
            {
                if (c != '"') field.Append(c);
                else if (i + 1 < csv.Length && csv[i + 1] == '"') { field.Append('"'); i++; }
                else quoted = false;
            }
            else if (c == '"') quoted = true;
            else if (c == ',') { row.Add(field.ToString()); field.Clear(); }
            else if (c == '\n') { row.Add(field.ToString()); field.Clear(); rows.Add(row); row = new List<string>(); }
            else if (c != '\r') field.Append(c);
        }
        row.Add(field.ToString());
        rows.Add(row);
        return rows;
    }
}
