/// <summary>
/// The kinds of avatar parts. The value is the index of the kind's sprite list in
/// AvatarItem.avatarSpriteAllList (1 is the second hair layer) and of its part holder in
/// AvatarCatalogItem.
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
