using System;
using JALNEDOR;
using JALNEDOR.Json;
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
        new JsonController<TakeoverJson>(Url.Takeover("CheckName"), (json) =>
        {
            success(json.result == 1);
        }, failure, "name", name);
    }

    /// <summary>
    /// success gets whether the password is acceptable.
    /// </summary>
    public void CheckPassword(string password, Action<bool> success, Action failure)
    {
        new JsonController<TakeoverJson>(Url.Takeover("CheckPassword"), (json) =>
        {
            success(json.result == 0);
        }, failure, "uid", Uid, "password", password);
    }

    /// <summary>
    /// Keeps saveData on the server under id and password; a taken ID goes to usedName, or to
    /// failure when there is none.
    /// </summary>
    public void InsertData(string generateId, string id, string password, string saveData, Action<TakeoverJson> success, Action failure, Action usedName = null)
    {
        new JsonController<TakeoverJson>(Url.Takeover("InsertData"), (json) =>
        {
            if (json.result == 1 && usedName != null)
            {
                usedName();
                return;
            }
            Account(json, success, failure);
        }, failure, "generate_id", generateId, "name", id, "password", password, "data", saveData, "savedata_ver", SaveData.SaveDataVer);
    }

    public void UpdateName(string password, string name, Action<TakeoverJson> success, Action failure)
    {
        new JsonController<TakeoverJson>(Url.Takeover("UpdateName"), (json) =>
        {
            Account(json, success, failure);
        }, failure, "uid", Uid, "password", password, "name", name);
    }

    public void UpdatePassword(string password, string passwordCheck, Action<TakeoverJson> success, Action failure)
    {
        new JsonController<TakeoverJson>(Url.Takeover("UpdatePassword"), (json) =>
        {
            Account(json, success, failure);
        }, failure, "uid", Uid, "password", password, "new_password", passwordCheck);
    }

    /// <summary>
    /// Fetches the save data kept under id and password; this device then holds that ID.
    /// </summary>
    public void TransferData(string generateId, string id, string password, Action<TakeoverJson> success, Action failure = null)
    {
        new JsonController<TakeoverJson>(Url.Takeover("TransferData"), (json) =>
        {
            Account(json, success, failure);
        }, failure, "generate_id", generateId, "name", id, "password", password, "savedata_ver", SaveData.SaveDataVer);
    }

    /// <summary>
    /// Keeps this device's own data on the server before it is replaced.
    /// </summary>
    public void SaveBeforeTakeOver(Action<TakeoverJson> success, Action failure = null)
    {
        // userSaveData already holds the received data here, so this device's is read afresh.
        UserSaveData own = new UserSaveData();
        own.Save();
        new JsonController<TakeoverJson>(Url.Takeover("SaveBeforeTakeOver"), (json) =>
        {
            Account(json, success, failure);
        }, failure, "generate_id", SaveData.GenerateId, "data", own.ToJSON());
    }

    /// <summary>
    /// A refused request (result not 0) goes to failure; an accepted one that names the account
    /// makes it this device's.
    /// </summary>
    private void Account(TakeoverJson json, Action<TakeoverJson> success, Action failure)
    {
        if (json.result != 0)
        {
            if (failure != null)
            {
                failure();
            }
            return;
        }
        if (json.takeover != null)
        {
            Uid = json.takeover.uid;
            Name = json.takeover.name;
        }
        if (success != null)
        {
            success(json);
        }
    }
}
