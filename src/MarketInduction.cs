/// <summary>
/// The invitation to the store page, as the server sets it.
/// </summary>
public static class MarketInduction
{
    public static void DataSet(string string1, string string2, string string3, int int1, int int2)
    {
        throw new System.NotImplementedException("GAP #10");
    }
}
