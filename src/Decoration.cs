/// <summary>
/// The decoration parts of the avatar, numbered from 1 as their sprites in AvatarItem.
/// </summary>
public enum Decoration
{
    decoration1 = 1,
    decoration2,
    decoration3,
    decoration4,
    decoration5,
    decoration6,
    decoration7,
    decoration8,
    decoration9,
    decoration10,
    decoration11,
    decoration12,
    decoration13,
    decoration14,
    decoration15,
    decoration16,
    decoration17,
    decoration18,
    decoration19,
    decoration20,
    decoration21,
    decoration22,
    decoration23,
    decoration24,
    decoration25,
    decoration26,
    decoration27,
}
