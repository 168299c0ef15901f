using System;
using System.Collections.Generic;
using JALNEDOR.Json;

/// <summary>
/// Reply of the OnlineTag calls: the tags asked for.
/// </summary>
[Serializable]
public class OnlineTagJson : JsonBase
{
    public List<OnlineTagDto> onlineTagList;
}
