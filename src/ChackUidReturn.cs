/// <summary>
/// Sends the user's id back to the server when the app pauses or quits.
/// </summary>
public static class ChackUidReturn
{
    public static void SendData()
    {
        // Before the server has given an id there is nothing to send.
        if (string.IsNullOrEmpty(SaveData.GenerateId))
        {
            return;
        }
        JALNEDOR.TakeOverUser.InsertTakeOverUser();
    }
}
