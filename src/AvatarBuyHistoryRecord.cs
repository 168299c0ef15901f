/// <summary>
/// An avatar purchase as GameHistory.InsertAvatarBuy logs it.
/// </summary>
public class AvatarBuyHistoryRecord
{
    /// <summary>
    /// How the part was bought: alone, in a set, or on leaving the fitting room.
    /// </summary>
    public enum BUY_MODE
    {
        One = 0,
        Set = 1,
        Try = 2
    }
}
