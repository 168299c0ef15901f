/*
 * Serializable shapes for event history JSON: a list of entries, each with an id, an item id and a
 * user name.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[System.Serializable]
public class UserEventHistory
{
	public int id;
	public int item_id;
	public string user_name;
}

namespace JALNEDOR{
	[System.Serializable]
	public class UserEventHistoryJson : JALNEDOR.Json.JsonBase {
		public List<UserEventHistory> userEventHistoryList;
	}
}
