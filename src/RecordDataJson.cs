using System;
using UnityEngine;

/// <summary>
/// Wins, losses and draws of one CPU level carried over from another device.
/// </summary>
[Serializable]
public class RecordDataJson
{
    public int win;
    public int lose;
    public int draw;

    public RecordDataJson FromJSON(string json)
    {
        return JsonUtility.FromJson<RecordDataJson>(json);
    }
}
