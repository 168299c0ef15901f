/// <summary>
/// Index of the result banner in the result sprite arrays.
/// </summary>
public enum ResultText
{
    Win = 0,
    Lose = 1,
    Draw = 2,
    Timeup = 3
}
