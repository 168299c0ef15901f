/// <summary>
/// Every saved value of the game, out of PlayerPrefs and back in.
/// </summary>
public class UserSaveData
{
    /// <summary>
    /// Reads the values from PlayerPrefs.
    /// </summary>
    public void Save()
    {
        throw new System.NotImplementedException("GAP #11");
    }

    /// <summary>
    /// Writes the values into PlayerPrefs.
    /// </summary>
    public void Load()
    {
        throw new System.NotImplementedException("GAP #11");
    }

    public string ToJSON()
    {
        throw new System.NotImplementedException("GAP #11");
    }

    public UserSaveData FromJSON(string json)
    {
        throw new System.NotImplementedException("GAP #11");
    }
}
