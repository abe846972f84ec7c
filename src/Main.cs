using UnityEngine;
using System.Collections.Generic;
using GameDataEditor;

/// <summary>
/// The game's one service object, kept across scenes: loads the game data and holds the player's.
/// </summary>
public class Main : MonoBehaviour
{
    static Main sington;
    UserData userData;

    public static Main Sington()
    {
        if (sington == null)
        {
            GameObject go = new GameObject("[Main]");
            DontDestroyOnLoad(go);
            sington = go.AddComponent<Main>();
            GDEDataManager.Init("gde_data");
            GDEDataManager.DataDictionary.TryGetCustom("UserData", out sington.userData);
        }
        return sington;
    }

    public UserData GetUserData()
    {
        return userData;
    }

    public GDEDataDictionary GetGameDate()
    {
        return GDEDataManager.DataDictionary;
    }

    // Keys of a schema in data-file order.
    public List<string> GetKeysBySchema(string schema)
    {
        List<string> keys;
        GDEDataManager.GetAllDataKeysBySchema(schema, out keys);
        return new List<string>(keys);
    }

    // Levels count from 1; null past the last one.
    public GDELevelData GetNowLevelData(int level)
    {
        List<string> keys = GetKeysBySchema("Level");
        if (level < 1 || level > keys.Count)
        {
            return null;
        }
        GDELevelData data;
        GDEDataManager.DataDictionary.TryGetCustom(keys[level - 1], out data);
        return data;
    }
}
