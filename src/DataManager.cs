using System.IO;
using UnityEngine;

namespace CoreFrameWork;

/// <summary>
/// Holds the one GameData and keeps it in GameData.json.
/// </summary>
public class DataManager {
    private static readonly string SavePath = Application.persistentDataPath + "/GameData.json";
    private static DataManager instance;
    public GameData GameData;

    /// <summary>
    /// The one DataManager, made on first use with the saved or a new GameData.
    /// </summary>
    public static DataManager Instance() {
        if (instance == null) {
            instance = new DataManager();
            instance.GameData = File.Exists(SavePath)
                ? JsonUtility.FromJson<GameData>(File.ReadAllText(SavePath))
                : new GameData();
        }
        return instance;
    }

    /// <summary>
    /// Writes GameData to GameData.json.
    /// </summary>
    public void Save() {
        File.WriteAllText(SavePath, JsonUtility.ToJson(GameData));
    }
}
