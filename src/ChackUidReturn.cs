/// <summary>
/// Sends the user's id back to the server when the app pauses or quits.
/// </summary>
public static class ChackUidReturn
{
    public static void SendData()
    {
        throw new System.NotImplementedException("GAP #12");
    }
}
