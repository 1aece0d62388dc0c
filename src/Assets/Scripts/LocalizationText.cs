using System.Collections.Generic;
using UnityEngine;

// The game's texts, read from Resources/Localization.txt: a tab-separated table whose
// header row is "key EN ES PO CHS CHT" and which holds one row per key.
public static class LocalizationText
{
    private static string currentLanguage = "EN";
    private static Dictionary<string, string[]> texts;
    private static Dictionary<string, int> columns;

    public static void SetLanguage(string language)
    {
        currentLanguage = language;
    }

    public static string GetText(string key)
    {
        if (key == null)
        {
            return "";
        }

        Load();

        string[] row;
        if (!texts.TryGetValue(key, out row))
        {
            return key;
        }

        int column;
        if (currentLanguage != null && columns.TryGetValue(currentLanguage, out column) && column < row.Length && row[column].Length > 0)
        {
            return row[column];
        }
        if (columns.TryGetValue("EN", out column) && column < row.Length && row[column].Length > 0)
        {
            return row[column];
        }
        return key;
    }

    private static void Load()
    {
        if (texts != null)
        {
            return;
        }

        texts = new Dictionary<string, string[]>();
        columns = new Dictionary<string, int>();

        TextAsset file = Resources.Load("Localization") as TextAsset;
        if (file == null || string.IsNullOrEmpty(file.text))
        {
            return;
        }

        string[] lines = file.text.TrimStart('\uFEFF').Split('\n');
        bool header = true;
        for (int i = 0; i < lines.Length; i++)
        {
            string line = lines[i].TrimEnd('\r');
            if (line.Length == 0)
            {
                continue;
            }

            string[] cells = line.Split('\t');
            if (header)
            {
                for (int c = 1; c < cells.Length; c++)
                {
                    columns[cells[c].Trim()] = c - 1;
                }
                header = false;
                continue;
            }

            string[] row = new string[cells.Length - 1];
            for (int c = 1; c < cells.Length; c++)
            {
                row[c - 1] = cells[c];
            }
            texts[cells[0].Trim()] = row;
        }
    }
}
