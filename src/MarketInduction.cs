/// <summary>
/// The invitation to the store page, as the server sets it.
/// </summary>
public static class MarketInduction
{
    public static string String1;
    public static string String2;
    public static string String3;
    public static int Int1;
    public static int Int2;

    /// <summary>
    /// Keeps the values of General id 1 for the invitation (nothing in the app shows it yet).
    /// </summary>
    public static void DataSet(string string1, string string2, string string3, int int1, int int2)
    {
        String1 = string1;
        String2 = string2;
        String3 = string3;
        Int1 = int1;
        Int2 = int2;
    }
}
