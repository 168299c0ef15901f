/// <summary>
/// A screen of the online records history (OnlineRecordManager.opendRireki): sceneType 0 is a
/// player's record list, 1 the games of one opening.
/// </summary>
public class OnlineRecordData
{
    public int sceneType;
    public int senkeiID;
    public string userNameData;
    public string generateIdData;
    public int platformData;

    public OnlineRecordData()
    {
    }

    public OnlineRecordData(string userNameData, string generateIdData, int platformData)
    {
        this.userNameData = userNameData;
        this.generateIdData = generateIdData;
        this.platformData = platformData;
    }
}
