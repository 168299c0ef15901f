using System;

[Serializable]
public class TakeoverDto
{
    /// <summary>
    /// The save data as UserSaveData.ToJSON wrote it.
    /// </summary>
    public string data;
}
