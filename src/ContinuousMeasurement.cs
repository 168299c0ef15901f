/// <summary>
/// Counts the days in a row the app is started between two hours of the day, under key.
/// </summary>
public class ContinuousMeasurement
{
    private readonly int fromHour;
    private readonly int toHour;
    private readonly string key;

    public ContinuousMeasurement(int fromHour, int toHour, string key)
    {
        this.fromHour = fromHour;
        this.toHour = toHour;
        this.key = key;
    }

    public void Measure()
    {
        throw new System.NotImplementedException("GAP #8");
    }
}
