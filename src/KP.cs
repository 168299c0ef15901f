/// <summary>
/// A value table; ParameterFileHandler reads its values from its file's lines instead.
/// </summary>
public class KP
{
    public static int[] kp;
}
