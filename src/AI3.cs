/// <summary>
/// The third computer player of AIFactory: AI2's search, at the strength of the level it is given.
/// </summary>
public class AI3 : AI2
{
}
