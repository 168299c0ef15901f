/// <summary>
/// Whether a rank (OnlineMaster.Rank.kyuDan) is a kyu or a dan.
/// </summary>
public static class BANTYPE
{
    public const int KYU = 0;
    public const int DAN = 1;
}
