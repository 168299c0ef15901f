/// <summary>
/// The kinds of avatar parts, numbered as AvatarItem.avatarSpriteAllList holds their sprites (1
/// is the second layer of the hair) and as the part holders in AvatarCatalogItem.
/// </summary>
public enum AvatarCategory
{
    Hair = 0,
    Face = 2,
    Head = 3,
    Body = 4,
    Accessory1 = 5,
    Accessory2 = 6,
    Decoration = 7,
    Food = 8,
    Cushion = 9
}
