/// <summary>
/// The small daily perks (petit VIP) of players who are not members.
/// </summary>
public static class PetitVipManager
{
    /// <summary>
    /// Gives back the day's uses after the server's limit or the day changed.
    /// </summary>
    public static void Repair()
    {
        ServerSave.PetitVipDayRestNum = ServerSave.PetitVipDayLimit;
    }
}
