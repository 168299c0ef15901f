/// <summary>
/// Holds the value table read by ParameterFileHandler; it must be assigned before any parse call.
/// </summary>
public class KP
{
    public static int[] kp;
}
