using UnityEngine;

/// <summary>
/// One row of an online records list.
/// </summary>
public class OnlineRecordItem : MonoBehaviour
{
    /// <summary>
    /// The record's id on the server.
    /// </summary>
    public int id;
    public OnlineRecordDto data;

    /// <summary>
    /// Shows record dto as row number index.
    /// </summary>
    public void SetInfo(int index, OnlineRecordDto dto)
    {
        throw new System.NotImplementedException("GAP #10");
    }
}
