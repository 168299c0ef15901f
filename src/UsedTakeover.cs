using System;
using UnityEngine;

/// <summary>
/// The ID and password under which the save data is kept on the server for another device.
/// </summary>
public class UsedTakeover
{
    private static UsedTakeover instance;

    public static UsedTakeover Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new UsedTakeover();
            }
            return instance;
        }
    }

    /// <summary>
    /// The ID chosen by the user.
    /// </summary>
    public string Name
    {
        get { return PlayerPrefs.GetString("TakeoverName", string.Empty); }
        set { PlayerPrefs.SetString("TakeoverName", value); }
    }

    /// <summary>
    /// The server's key of this device's take-over account.
    /// </summary>
    public string Uid
    {
        get { return PlayerPrefs.GetString("TakeoverUid", string.Empty); }
        set { PlayerPrefs.SetString("TakeoverUid", value); }
    }

    /// <summary>
    /// success gets whether the ID is taken.
    /// </summary>
    public void CheckName(string name, Action<bool> success, Action failure)
    {
        throw new System.NotImplementedException("GAP #11");
    }

    /// <summary>
    /// success gets whether the password is acceptable.
    /// </summary>
    public void CheckPassword(string password, Action<bool> success, Action failure)
    {
        throw new System.NotImplementedException("GAP #11");
    }

    /// <summary>
    /// Keeps saveData on the server under id and password.
    /// </summary>
    public void InsertData(string generateId, string id, string password, string saveData, Action<TakeoverJson> success, Action failure, object option = null)
    {
        throw new System.NotImplementedException("GAP #11");
    }

    public void UpdateName(string password, string name, Action<TakeoverJson> success, Action failure)
    {
        throw new System.NotImplementedException("GAP #11");
    }

    public void UpdatePassword(string password, string passwordCheck, Action<TakeoverJson> success, Action failure)
    {
        throw new System.NotImplementedException("GAP #11");
    }

    /// <summary>
    /// Fetches the save data kept under id and password.
    /// </summary>
    public void TransferData(string generateId, string id, string password, Action<TakeoverJson> success, Action failure = null)
    {
        throw new System.NotImplementedException("GAP #11");
    }

    /// <summary>
    /// Keeps this device's own data on the server before it is replaced.
    /// </summary>
    public void SaveBeforeTakeOver(Action<TakeoverJson> success, Action failure = null)
    {
        throw new System.NotImplementedException("GAP #11");
    }
}
