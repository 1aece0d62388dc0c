using System.Collections.Generic;
using UnityEngine;

// The game's texts, read from Resources/Localization.txt: a tab-separated table with a header row
// "key EN ES PO CHS CHT" and one row per key. A key the table lacks reads as itself.
public static class LocalizationText
{
    private static int column = 1;
    private static List<string> languages;
    private static Dictionary<string, string[]> texts;

    public static void SetLanguage(string language)
    {
        Load();
        column = languages.IndexOf(language);
    }

    public static string GetText(string key)
    {
        Load();
        string[] row;
        return key != null && texts.TryGetValue(key, out row) && column > 0 && column < row.Length ? row[column] : key ?? "";
    }

    private static void Load()
    {
        if (texts != null)
        {
            return;
        }
        texts = new Dictionary<string, string[]>();
        string[] lines = ((TextAsset)Resources.Load("Localization")).text.Split('\n');
        languages = new List<string>(lines[0].Trim().Split('\t'));
        for (int i = 1; i < lines.Length; i++)
        {
            string[] cells = lines[i].TrimEnd('\r').Split('\t');
            texts[cells[0]] = cells;
        }
    }
}
