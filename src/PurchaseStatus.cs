/// <summary>
/// What SaveData.OnlineIconBuyLoad gives for a part: Potentials (0) is not bought yet; a bought
/// part is recorded as 1.
/// </summary>
public enum PurchaseStatus
{
    Potentials = 0
}
