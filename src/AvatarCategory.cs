/// <summary>
/// The kinds of avatar parts, in the order of AvatarData (and of the part holders in
/// AvatarCatalogItem).
/// </summary>
public enum AvatarCategory
{
    Hair = 0,
    Face = 1,
    Head = 2,
    Body = 3,
    Accessory1 = 4,
    Accessory2 = 5,
    Decoration = 6,
    Food = 7,
    Cushion = 8
}
