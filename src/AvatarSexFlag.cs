/// <summary>
/// The sex of an avatar's body, as AvatarData.GetAvatarSexType gives it (Sex.Female).
/// </summary>
public enum AvatarSexFlag
{
    Woman = 2
}
