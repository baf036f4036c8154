/*
 * Keeps one PlayerData in the singleton and stores it as JSON in a file under the persistent data
 * path. Data loads lazily on first access. Load builds defaults, with "tr" or "en" chosen from the
 * system language, and then overwrites them with the fields found in the saved file. Saves happen
 * on explicit Save calls and on quit.
 */
using UnityEngine;
using System.IO;
using Jalsaro;

[UnitySingleton(UnitySingletonAttribute.Type.CreateOnNewGameObject)]
public class DataManager : UnitySingleton<DataManager> 
{
	public const string FILE_NAME = "burn.data"; 
	
	[SerializeField]
	PlayerData data;
    public static string FilePath
    {
        get
        {
            return System.IO.Path.Combine(Application.persistentDataPath, FILE_NAME);
        }
    }
    public static PlayerData Data
    {
        get
        {
            if (Instance.data == null) {
                Load();
            }
            return Instance.data;
        }
    }

    public static void Save() {
        var playerDataString = JsonUtility.ToJson(Instance.data);
        File.WriteAllText(FilePath, playerDataString);
    }

    public static void Load() {
        // Load never replaces data already in memory, which is why Reset sets it to null first.
        if (Instance.data != null) {
            return;
        }

        Instance.data = new PlayerData();
        if (Application.systemLanguage == SystemLanguage.Turkish) {
            Instance.data.languageCode = "tr";
        } else {
            Instance.data.languageCode = "en";
        }
        if (File.Exists(FilePath)) {
            var playerDataString = File.ReadAllText(FilePath);
            // older saves wrap the json in a binary envelope
            int start = playerDataString.IndexOf('{');
            int end = playerDataString.LastIndexOf('}');
            // Only the text from the first '{' to the last '}' is parsed. A file without both
            // keeps the defaults.
            if (start >= 0 && end > start) {
                JsonUtility.FromJsonOverwrite(playerDataString.Substring(start, end - start + 1), Instance.data);
            }
        } 
    }

    public static void Reset() {
        if (File.Exists(FilePath)) {
            File.Delete(FilePath);
        }
        // Loads defaults, the system language among them, as the file is gone.
        Instance.data = null;
        Load();
    }

	private void OnApplicationQuit() {
        Save();
	}
}
