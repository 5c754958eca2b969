/*
 * Stores PlayerStats as JSON in the app's persistent data folder using LitJson. Saving replaces
 * the whole file, since FileMode.Create truncates it. Loading returns a default PlayerStats when
 * the file is missing. Callers read the whole object, change fields and save it back, so the last
 * save wins.
 */
using LitJson;
using System.IO;
using UnityEngine;

public class FileManager : MonoBehaviour
{
    public static void SaveToJsonFile(object obj, string fileName)
    {
        string json = JsonMapper.ToJson(obj);

        string filePath = GetFolderPath() + fileName;

        using (FileStream fs = new FileStream(filePath, FileMode.Create))
        {
            using (StreamWriter writer = new StreamWriter(fs))
            {
                writer.Write(json);
            }
        }
    }

    public static void SavePlayerStats(PlayerStats stats)
    {
        SaveToJsonFile(stats, "PlayerStats.json");
    }

    public static PlayerStats GetPlayerStatsFromFile()
    {
        PlayerStats playerStats = new PlayerStats();

        string fileName = GetFolderPath() + "PlayerStats.json";
        if (File.Exists(fileName))
        {
            playerStats = JsonMapper.ToObject<PlayerStats>(File.ReadAllText(fileName));
        }

        return playerStats;
    }

    public static string GetFolderPath()
    {
        return Application.persistentDataPath + "/";
    }
}
