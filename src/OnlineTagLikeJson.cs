using System;
using JALNEDOR.Json;

/// <summary>
/// Reply of OnlineTag.GetOnlineTagOwnerLikeList.
/// </summary>
[Serializable]
public class OnlineTagLikeJson : JsonBase
{
}
