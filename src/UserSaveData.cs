using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Every saved value of the game, out of PlayerPrefs and back in.
/// </summary>
[Serializable]
public class UserSaveData
{
    /// <summary>
    /// Kept per device: the take-over ID of this device and the id it had before a take-over
    /// (SaveDataReception puts them back itself).
    /// </summary>
    private static readonly string[] DeviceKeys = { "TakeoverUid", "TakeoverName", "OldSaveDataGenerateIdKeySave" };

    public List<string> intKeys = new List<string>();
    public List<int> intValues = new List<int>();
    public List<string> floatKeys = new List<string>();
    public List<float> floatValues = new List<float>();
    public List<string> stringKeys = new List<string>();
    public List<string> stringValues = new List<string>();

    /// <summary>
    /// Reads the values from PlayerPrefs.
    /// </summary>
    public void Save()
    {
        intKeys.Clear();
        intValues.Clear();
        floatKeys.Clear();
        floatValues.Clear();
        stringKeys.Clear();
        stringValues.Clear();
        foreach (string key in PlayerPrefs.Keys())
        {
            if (Array.IndexOf(DeviceKeys, key) >= 0)
            {
                continue;
            }
            // A getter gives its default back for a value of another type, so two defaults tell the type.
            if (PlayerPrefs.GetInt(key, 0) == PlayerPrefs.GetInt(key, 1))
            {
                intKeys.Add(key);
                intValues.Add(PlayerPrefs.GetInt(key));
            }
            else if (PlayerPrefs.GetString(key, null) != null)
            {
                stringKeys.Add(key);
                stringValues.Add(PlayerPrefs.GetString(key));
            }
            else
            {
                floatKeys.Add(key);
                floatValues.Add(PlayerPrefs.GetFloat(key));
            }
        }
    }

    /// <summary>
    /// Writes the values into PlayerPrefs.
    /// </summary>
    public void Load()
    {
        for (int i = 0; i < intKeys.Count; i++)
        {
            PlayerPrefs.SetInt(intKeys[i], intValues[i]);
        }
        for (int i = 0; i < floatKeys.Count; i++)
        {
            PlayerPrefs.SetFloat(floatKeys[i], floatValues[i]);
        }
        for (int i = 0; i < stringKeys.Count; i++)
        {
            PlayerPrefs.SetString(stringKeys[i], stringValues[i]);
        }
        PlayerPrefs.Save();
    }

    public string ToJSON()
    {
        return JsonUtility.ToJson(this);
    }

    public UserSaveData FromJSON(string json)
    {
        return JsonUtility.FromJson<UserSaveData>(json);
    }
}
