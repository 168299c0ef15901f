/*
 * Holds one event master row parsed from JSON and builds the requests that fetch the event masters
 * and a user's event history. The start and end dates stay strings and are parsed again on each
 * read of StartDateTime or EndDateTime.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[System.Serializable]
public class UserEventMaster
{
	public int id;
	public int active;
	public int event_id;
	public string event_name;
	public int language;
	public int event_type;
	public string text_title;
	public string text_message;
	public string text_period;
	public string text_attention;
	public string start_dateTime;
	public string end_dateTime;
	public string app_ver;

	public UserEventMaster(int id,int active,int event_id,string event_name,int language,int event_type,string text_title,string text_message,string text_period,string text_attention,string start_dateTime,string end_dateTime,string app_ver){
		this.id = id;
		this.active = active;
		this.event_id = event_id;
		this.event_name = event_name;
		this.language = language;
		this.event_type = event_type;
		this.text_title = text_title;
		this.text_message = text_message;
		this.text_period = text_period;
		this.text_attention = text_attention;
		this.start_dateTime = start_dateTime;
		this.end_dateTime = end_dateTime;
		this.app_ver = app_ver;
	}

	/// <summary>
	/// A null or empty string gives default(DateTime), which is DateTime.MinValue. Any other text
	/// goes through DateTime.Parse, which throws if it cannot read it.
	/// </summary>
	public System.DateTime StartDateTime{
		get{
			System.DateTime retDateTime = default(System.DateTime);
			if (!System.String.IsNullOrEmpty (start_dateTime)) {
				retDateTime = System.DateTime.Parse (this.start_dateTime);
			}
			return retDateTime;
		}
	}

	public System.DateTime EndDateTime{
		get{
			System.DateTime retDateTime = default(System.DateTime);
			if (!System.String.IsNullOrEmpty (end_dateTime)) {
				retDateTime = System.DateTime.Parse (this.end_dateTime);
			}
			return retDateTime;
		}
	}
}

namespace JALNEDOR{
	public class UserEventMasterGet {
		public UserEventMasterGet () { }

		/// <summary>
		/// Returns the JsonController for GetUserEventMaster. success receives the parsed wrapper,
		/// and failure takes no arguments.
		/// </summary>
		public JALNEDOR.Json.JsonController<JALNEDOR.UserEventMasterJson> GetUserEventMasterList(Action<JALNEDOR.UserEventMasterJson> success, Action failure) {
			return new JALNEDOR.Json.JsonController<JALNEDOR.UserEventMasterJson> (JALNEDOR.Url.UserEventMaster ("GetUserEventMaster"), success, failure);
		}

		/// <summary>
		/// Uses the same URL builder with GetUserEventHistory. Parameters go as alternating name
		/// and value entries: SaveData.GenerateId, then the event id.
		/// </summary>
		public JALNEDOR.Json.JsonController<JALNEDOR.UserEventHistoryJson> GetUserEventHistoryList(int event_id, Action<JALNEDOR.UserEventHistoryJson> success, Action failure) {
			return new JALNEDOR.Json.JsonController<JALNEDOR.UserEventHistoryJson> (JALNEDOR.Url.UserEventMaster ("GetUserEventHistory"), success, failure,
				new object[]{"generate_id",SaveData.GenerateId,
					"event_id",event_id
				});
		}
	}

	[System.Serializable]
	public class UserEventMasterJson : JALNEDOR.Json.JsonBase {
		/// <summary>
		/// UserEventManager treats a null or empty list here as no events.
		/// </summary>
		public List<UserEventMaster> userEventMasterList;
	}
}
