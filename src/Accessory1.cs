/// <summary>
/// The first accessory parts of the avatar, numbered from 1 as their sprites in
/// AvatarItem; none (0) wears nothing.
/// </summary>
public enum Accessory1
{
    none = 0,
    accessory1 = 1,
    accessory2,
    accessory3,
    accessory4,
    accessory5,
    accessory6,
    accessory7,
    accessory8,
    accessory9,
    accessory10,
    accessory11,
    accessory12,
    accessory13,
}
