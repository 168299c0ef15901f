/// <summary>
/// The option buttons of the newer set-up screens: one chosen with Select, as in ButtonCover.
/// </summary>
public class ButtonCoverNew : ButtonCover
{
}
