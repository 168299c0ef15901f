/// <summary>
/// Slots of SoundManager's sound effects that are called by name (1 is the piece sound, 4 and 5
/// the Densho effect, called by number).
/// </summary>
public enum SEType
{
    Result_Win = 2,
    Result_Lose = 3
}
