/*
 * Loads the per-scene trophy map from a JSON resource, keyed by scene name, and keeps it in a
 * static cache. Each real load attaches the scene's saved progress to every trophy. Cached
 * trophies therefore keep that progress until a forced reload or until a caller rebinds it. Save
 * writes a map back to a JSON text file under the project's Resources folder.
 */
using System.Collections.Generic;
using System.IO;
using Pathfinding.Serialization.JsonFx;
using UnityEngine;

[System.Serializable]
public class TrophyGroupData
{
    public List<TrophyData> trophies;

    /// <summary>
    /// A Resources path, given without a file extension.
    /// </summary>
    static string TROPHY_DATA_PATH = "Trophy/trophyMap.json";

    /// <summary>
    /// A single cache shared by every caller. The dictionary and its trophy objects are returned by
    /// reference, not copied.
    /// </summary>
    public static Dictionary<string, TrophyGroupData> cachedData;

    #region Load

    public static Dictionary<string, TrophyGroupData> Load()
    {
        return Load(false);
    }

    public static Dictionary<string, TrophyGroupData> Load(bool force)
    {
        // A call without force returns the existing cache without reloading anything.
        if (!force && cachedData != null)
        {
            return cachedData;
        }

        string data = Resources.Load<TextAsset>(TROPHY_DATA_PATH).text;

        Dictionary<string, TrophyGroupData> trophyGroupData = JsonReader.Deserialize<Dictionary<string, TrophyGroupData>>(data);

        foreach (string key in trophyGroupData.Keys)
        {
            TrophyGroupData trophyGroupDataInKey = trophyGroupData[key];
            // Progress is loaded once per scene key and shared by all trophies of that scene.
            Progress progress = ProgressSaver.Load(key);

            foreach (TrophyData trophy in trophyGroupDataInKey.trophies)
            {
                trophy.ProvideProgress(progress);
            }
        }

        // The new map replaces the cache and is returned.
        return cachedData = trophyGroupData;
    }

    public static TrophyGroupData Load(string sceneName)
    {
        return Load(sceneName, false);
    }

    public static TrophyGroupData Load(string sceneName, bool force)
    {
        Dictionary<string, TrophyGroupData> data = Load(force);

        // A scene with no trophy entry gives null.
        if (data.ContainsKey(sceneName))
        {
            return data[sceneName];
        }

        return null;
    }

    #endregion

    #region Save
    public static void Save(Dictionary<string, TrophyGroupData> data)
    {
        string dataAsJson = JsonWriter.Serialize(data);

        // The file path is the resource path plus ".txt", relative to the working directory.
        // CreateText overwrites any existing file.
        StreamWriter sw = File.CreateText("Assets/MelveNia/Resources/" + TROPHY_DATA_PATH + ".txt");
        sw.Write(dataAsJson);
        sw.Close();
    }
    #endregion

    /// <summary>
    /// Returns the first trophy of the given type, or null if the group has none.
    /// </summary>
    public TrophyData GetTrophy(TrophyData.Type type)
    {
        foreach(TrophyData trophy in trophies)
        {
            if (trophy.type == type)
            {
                return trophy;
            }
        }

        return null;
    }
}
