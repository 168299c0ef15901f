using System;

[Serializable]
public class TakeoverDto
{
    /// <summary>
    /// The server's key of the account.
    /// </summary>
    public string uid;

    /// <summary>
    /// The ID chosen by the user.
    /// </summary>
    public string name;

    /// <summary>
    /// The save data as UserSaveData.ToJSON wrote it.
    /// </summary>
    public string data;
}
