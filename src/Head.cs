/// <summary>
/// The head parts of the avatar, numbered from 1 as their sprites in AvatarItem.
/// </summary>
public enum Head
{
    head1 = 1,
    head2,
    head3,
    head4,
    head5,
    head6,
    head7,
    head8,
    head9,
    head10,
    head11,
    head12,
}
