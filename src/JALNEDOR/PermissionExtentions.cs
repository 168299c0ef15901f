/*
 * Converts between the Permission enum and Android permission names by treating each enum value as
 * an index into one table. GetName does the lookup, and the ToStringArray overloads map whole
 * arrays or lists. ToPermission and ToPermissionList go the other way by searching the table.
 */
using System.Collections.Generic;

namespace JALNEDOR
{

    public static class PermissionExtentions
    {
        /// <summary>
        /// Position matters here: entry i is the name for Permission value i. The enum and this
        /// table must list the same 24 permissions in the same order.
        /// </summary>
        private static readonly string[] Permissions =
        {
            "android.permission.ACCESS_COARSE_LOCATION",
            "android.permission.ACCESS_FINE_LOCATION",
            "com.android.voicemail.permission.ADD_VOICEMAIL",
            "android.permission.BODY_SENSORS",
            "android.permission.CALL_PHONE",
            "android.permission.CAMERA",
            "android.permission.GET_ACCOUNTS",
            "android.permission.PROCESS_OUTGOING_CALLS",
            "android.permission.READ_CALENDAR",
            "android.permission.READ_CALL_LOG",
            "android.permission.READ_CONTACTS",
            "android.permission.READ_EXTERNAL_STORAGE",
            "android.permission.READ_PHONE_STATE",
            "android.permission.READ_SMS",
            "android.permission.RECEIVE_MMS",
            "android.permission.RECEIVE_SMS",
            "android.permission.RECEIVE_WAP_PUSH",
            "android.permission.RECORD_AUDIO",
            "android.permission.SEND_SMS",
            "android.permission.USE_SIP",
            "android.permission.WRITE_CALENDAR",
            "android.permission.WRITE_CALL_LOG",
            "android.permission.WRITE_CONTACTS",
            "android.permission.WRITE_EXTERNAL_STORAGE",
        };

		/// <summary>
		/// Permission型（Enum）を文字列に変換します。
		/// </summary>
		/// <param name="permission"></param>
		/// <returns></returns>
        public static string GetName(this Permission permission)
		{
			// A value outside 0 to 23 throws IndexOutOfRangeException.
			return Permissions[(int)permission];
		}

		/// <summary>
		/// Permissions型（Enum）の配列を文字列の配列に変換します。
		/// </summary>
		/// <param name="permissions"></param>
		/// <returns></returns>
		public static string[] ToStringArray(this Permission[] permissions)
		{
			// Null or empty input gives null rather than an empty array. RuntimePermissions passes
			// such a result straight to the Java call.
			if (permissions == null || permissions.Length == 0)
			{
				return null;
			}
			string[] result = new string[permissions.Length];
			for (int i = 0,max = permissions.Length; i < max; i++)
			{
				Permission permission = permissions[i];
				result[i] = permission.GetName();
			}
			return result;
		}

		/// <summary>
		/// List＜Permissions＞型（Enum）のリストを文字列の配列に変換します。
		/// </summary>
		/// <param name="permissions"></param>
		/// <returns></returns>
		public static string[] ToStringArray(this List<Permission> permissions)
		{
			// Follows the same rules as the array overload.
			if (permissions == null || permissions.Count == 0)
			{
				return null;
			}
			string[] result = new string[permissions.Count];
			for (int i = 0, max = permissions.Count; i < max; i++)
			{
				Permission permission = permissions[i];
				result[i] = permission.GetName();
			}
			return result;
		}

		/// <summary>
		/// 文字列型を、Permissions型（Enum）に変換します。
		/// </summary>
		/// <param name="s"></param>
		/// <returns></returns>
		public static Permission ToPermission(this string s)
		{
			// Does a linear, case-sensitive exact match; for example, "android.permission.CAMERA"
			// returns value 5.
			for(int i = 0,max = Permissions.Length; i < max; i++)
			{
				if(Permissions[i] == s)
                {
					return (Permission)i;
                }
            }
			// A string that is not in the table maps to ACCESS_COARSE_LOCATION, so an unknown name
			// can't be told apart from that permission.
			return Permission.ACCESS_COARSE_LOCATION;
		}

		/// <summary>
		/// 文字列の配列を、List＜Permissions＞型（Enum）のリストに変換します。
		/// </summary>
		/// <param name="word"></param>
		/// <returns></returns>
		public static List<Permission> ToPermissionList(this string[] word)
		{
			List<Permission> result = new List<Permission>();
			for (int i = 0, max = word.Length; i < max; i++)
			{
				string w = word[i];
				// Null or empty entries are dropped, so the list can be shorter than the array.
				if (string.IsNullOrEmpty(w))
				{
					continue;
				}
				result.Add(w.ToPermission());
			}
			return result;
        }

	}

}
