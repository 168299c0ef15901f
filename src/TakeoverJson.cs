using System;
using JALNEDOR.Json;

/// <summary>
/// Reply of the UsedTakeover calls: result (0 done, 1 the ID is taken, 2 unknown ID or wrong
/// password), the account kept under the ID, and the version of its save data when it differs
/// from this app's (-1 otherwise).
/// </summary>
[Serializable]
public class TakeoverJson : JsonBase
{
    public int result;
    public TakeoverDto takeover;
    public int savedata_var;
}
