/// <summary>
/// Who an avatar part is for; SaveData.OnlineIconSexType takes Male or Female.
/// </summary>
public enum Sex
{
    Neutral = 0,
    Male = 1,
    Female = 2
}
