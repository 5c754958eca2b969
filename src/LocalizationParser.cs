/*
 * Builds a key-to-translations table from a semicolon-separated text asset when the object wakes:
 * each line's first cell goes into field, and the remaining cells go into a LanguageData at the
 * same index in value. GetData finds a key's row and returns the column for the given language.
 * Without a language argument it uses the system language, taking column 1 for Russian and 0
 * otherwise. A missing key logs an error and returns null.
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO;

[System.Serializable]
public class LanguageData
{
    public List<string> value = new List<string>();

    public LanguageData(List<string> data)
    {
        value = data;
    }
}

public class LocalizationParser : MonoBehaviour
{
    [SerializeField]
    List<string> field = new List<string>();


    string path = string.Empty;
 
    [SerializeField]
    List<LanguageData> value;

    private int lan;
    private void Awake()
    {
        path = Application.dataPath + "/LocalizationManager.csv";
        ParseUnityCSVFile();
    }

    public TextAsset csvFile;

    [TextArea]
    public string s;

    public void ParseUnityCSVFile()
    {
        s = csvFile.text;
        // Rows are split on newline only; an empty last line still adds an empty key with no
        // translations.
        string[] data = csvFile.text.Split(new char[] { '\n' });
        for (int i = 0; i < data.Length; i++)
        {
            string[] row = data[i].Split(new char[] { ';' });
            field.Add(row[0]);
            List<string> tValue = new List<string>();
            // The cells after the first become the translations; the line "a;b;c" gives key a with
            // values b and c.
            for (int j = 0; j < row.Length - 1; j++)
            {
                tValue.Add(row[j + 1]);
            }
            value.Add(new LanguageData(tValue));
        }
    }


    /// <summary>
    /// Reads the same layout line by line from the file at path, decoded with code page 1251; Awake
    /// uses the text asset parser instead.
    /// </summary>
    public void ParseCSVFile()
    {
        using (StreamReader sr = new StreamReader(path, System.Text.Encoding.GetEncoding(1251)))
        {
            while (!sr.EndOfStream)
            {
                string line = sr.ReadLine();
                string[] tUnit = line.Split(new char[] { ';' });
                field.Add(tUnit[0]);
                List<string> tValue = new List<string>();
                for (int i = 0; i < tUnit.Length - 1; i++)
                {
                    tValue.Add(tUnit[i + 1]);
                }
                value.Add(new LanguageData(tValue));
            }
        }
    }

    public string GetData(string key, Language language)
    {
        try
        {
            // IndexOf returns -1 for an unknown key, so the list indexer throws; the catch turns
            // that, or a missing language column, into a logged error and null.
            int tindex = field.IndexOf(key);
            return value[tindex].value[(int)language];
        }
        catch
        {
            Debug.LogError("Key not found!");
            return null;
        }
    }

    public string GetData(string key)
    {
        // The language index is worked out again on every call: 1 for a Russian system language,
        // otherwise 0.
        lan = Application.systemLanguage == SystemLanguage.Russian ? 1 : 0;
        try
        {
            int tindex = field.IndexOf(key);
            return value[tindex].value[lan];
        }
        catch
        {
            Debug.LogError("Key not found!");
            return null;
        }
    }
}
