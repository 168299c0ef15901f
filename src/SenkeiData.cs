/// <summary>
/// The openings and castles: a header row, then one row per opening with its Japanese, English
/// and Chinese names and its id ("ja,en,cn_id").
/// </summary>
public class SenkeiData
{
    public string[] SenkeiDataString
    {
        get { throw new System.NotImplementedException("GAP #10"); }
    }
}
