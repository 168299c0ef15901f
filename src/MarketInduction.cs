/// <summary>
/// The invitation to the store page, as the server sets it (General id 1): kept for the session.
/// </summary>
public static class MarketInduction
{
    public static string TitleString = string.Empty;
    public static string MessageString = string.Empty;
    public static string UrlString = string.Empty;
    public static int Active;
    public static int Version;

    public static void DataSet(string string1, string string2, string string3, int int1, int int2)
    {
        TitleString = string1;
        MessageString = string2;
        UrlString = string3;
        Active = int1;
        Version = int2;
    }
}
