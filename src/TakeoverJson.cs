using System;
using JALNEDOR.Json;

/// <summary>
/// Reply of the UsedTakeover calls: the save data kept under the ID, and its version (-1 when
/// there is none).
/// </summary>
[Serializable]
public class TakeoverJson : JsonBase
{
    public TakeoverDto takeover;
    public int savedata_var;
}
