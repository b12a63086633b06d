// Stand-in for NGUI (Localization from a CSV file): a small working replacement, not the real library.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

public static class Localization
{
    static string[] languages;
    static Dictionary<string, string[]> rows;
    static string current;

    public static string language
    {
        get { Load(); return current; }
        set { Load(); current = value; }
    }

    // Unknown key or language gives the key back.
    public static string Get(string key)
    {
        Load();
        string[] row;
        if (key == null || !rows.TryGetValue(key, out row)) return key;
        int col = Array.IndexOf(languages, current);
        return col >= 0 && col + 1 < row.Length ? row[col + 1] : key;
    }

    static void Load()
    {
        if (rows != null) return;
        rows = new Dictionary<string, string[]>();
        languages = new string[0];
        // This stub reads a file next to the program, where NGUI loads its localisation text
        // through Unity's Resources; when the file is missing, every key comes back unchanged.
        string path = Path.Combine(AppContext.BaseDirectory, "Resources", "Localization.txt");
        if (!File.Exists(path)) return;
        List<string[]> lines = Parse(File.ReadAllText(path));
        if (lines.Count == 0) return;
        languages = new string[Math.Max(0, lines[0].Length - 1)];
        Array.Copy(lines[0], 1, languages, 0, languages.Length);
        if (current == null && languages.Length > 0) current = languages[0];
        for (int i = 1; i < lines.Count; i++)
            if (lines[i][0].Length > 0) rows[lines[i][0]] = lines[i];
    }

    // CSV: fields may be "quoted" (commas and line breaks inside, "" for a quote).
    static List<string[]> Parse(string s)
    {
        List<string[]> lines = new List<string[]>();
        List<string> fields = new List<string>();
        StringBuilder f = new StringBuilder();
        bool quoted = false;
        for (int i = 0; i <= s.Length; i++)
        {
            char c = i < s.Length ? s[i] : '\n';
            if (quoted)
            {
                if (c != '"') f.Append(c);
                else if (i + 1 < s.Length && s[i + 1] == '"') { f.Append('"'); i++; }
                else quoted = false;
            }
            else if (c == '"') quoted = true;
            else if (c == ',') { fields.Add(f.ToString()); f.Clear(); }
            else if (c == '\n')
            {
                fields.Add(f.ToString()); f.Clear();
                if (fields.Count > 1 || fields[0].Length > 0) lines.Add(fields.ToArray());
                fields.Clear();
            }
            else if (c != '\r') f.Append(c);
        }
        return lines;
    }
}
