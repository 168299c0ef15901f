/// <summary>
/// AvatarMaster prices: Default (0) is a free part, above it a part sold in the shop.
/// </summary>
public enum PriceDefine
{
    Default = 0
}
