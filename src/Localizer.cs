/*
 * A singleton loaded from Resources that parses a CSV text asset. The first row lists language
 * codes after the first column, and each later row is a text id followed by one translation per
 * language. GetText loads the table on first use and looks up the saved language code, returning
 * "[W]" plus the id when the id is missing.
 */
using System.Collections.Generic;
using UnityEngine;
using Jalsaro;

[UnitySingleton(UnitySingletonAttribute.Type.LoadedFromResources, false, "Localizer")]
public class Localizer : UnitySingleton<Localizer> {

    public TextAsset textAsset;

    public const string TR = "tr";
    public const string EN = "en";
	
    public Dictionary<string, Dictionary<string,string>> lookUp;
    

    static public string GetText(string textId)
    {

        if (Instance.lookUp == null)
            Load();

        string text = string.Empty;
        
        // The outer indexer throws KeyNotFoundException if the saved language code is not one of
        // the header columns.
        bool isthere = Instance.lookUp[DataManager.Data.languageCode].TryGetValue(textId, out text);
        if (isthere)
            return text;
        else
            return "[W]" + textId;

    }

    static public void Load()
    {
        Debug.Log("Localizer is Loading");
        Instance.lookUp = new Dictionary<string, Dictionary<string,string>>();

        string[] lines = Instance.textAsset.text.Split('\n');

        // Fields are split on every comma, so a translation cannot contain one; Trim also strips
        // the '\r' left by CRLF lines. For example, the header "id,tr,en" creates the keys "tr"
        // and "en".
        string[] values = lines[0].Split(',');

        for (int i = 1; i < values.Length; i++)
        {
            values[i] = values[i].Trim();
            Instance.lookUp.Add(values[i], new Dictionary<string, string>());
        }

        for (int i = 1; i < lines.Length; i++)
        {
            string[] texts = lines[i].Split(',');

            string id = texts[0].Trim();

            for (int j = 1; j < texts.Length ; j++)
            {
                // Dictionary.Add throws on a repeated id within a language.
                Instance.lookUp[values[j]].Add(id, texts[j].Trim());
            }
        }
    }
}
