/*
 * Bridges permission requests to a Java class on Android and routes the answers back. The static
 * RequestPermissions lazily creates one persistent GameObject carrying this component and
 * remembers the caller. It then removes duplicate permissions and calls the Java method with that
 * object's name. The Java side reports through the public methods ending in Root, which turn each
 * outcome into Success or Failure on the remembered caller.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace JALNEDOR
{
    public class RuntimePermissions : MonoBehaviour
    {
		/// <summary>
		/// This instance is shared by all requests; it is created on first use and kept across
		/// scene loads by DontDestroyOnLoad.
		/// </summary>
		private static RuntimePermissions _instance;

		/// <summary>
		/// Only the most recent requester is remembered, so a new request redirects the callbacks
		/// of any earlier one still pending.
		/// </summary>
		private IRequestPermissionsEvent _iRequestPermissionsEvent;

		private static readonly string[] Split = { ";", "," };




		/// <summary>
		/// パーミッションのリクエストを開始します。
		/// </summary>
		public static void RequestPermissions(IRequestPermissionsEvent iRuntimePermissionsEvent, bool useDialog, string title, string message, string button, params Permission[] permissions)
		{
			if (_instance == null)
			{
				GameObject gameObject = new GameObject("RequestPermissions_");
				// The instance ID makes the name unique, and the name is what the Java call
				// receives.
				gameObject.name += gameObject.GetInstanceID();
				DontDestroyOnLoad(gameObject);
				_instance = gameObject.AddComponent<RuntimePermissions>();
			}
			_instance._iRequestPermissionsEvent = iRuntimePermissionsEvent;

			List<Permission> permissionList = new List<Permission>(permissions);
			// Keeps the first occurrence of each permission, so CAMERA, RECORD_AUDIO, CAMERA
			// becomes CAMERA, RECORD_AUDIO. Walking j backwards lets RemoveAt run without skipping
			// items.
			for (int i = 0; i < permissionList.Count; i++)
			{
				for (int j = permissionList.Count - 1; j > i; j--)
				{
					if (permissionList[i] == permissionList[j])
					{
						permissionList.RemoveAt(j);
					}
				}
			}
			AndroidJavaClass jc = new AndroidJavaClass("com.obveza.runtimepermissions.RuntimePermissions");
			jc.CallStatic("requestPermissions", useDialog, _instance.gameObject.name, title, message, button, permissionList.ToStringArray());
		}






		//-------------------------------------------------------------------------
		//　ネイティブからコールバックされるメソッド名に「Root」がついてます。
		//-------------------------------------------------------------------------

		/// <summary>
		/// ネイティブからルートを取得できない時に呼ばれます。
		/// </summary>
		public void OnNoPermissionsRoot()
		{
			Debug.Log("RuntimePermissions.OnNoPermissionsRoot()");
			if (_iRequestPermissionsEvent == null)
			{
				return;
			}
			_iRequestPermissionsEvent.Failure(null);
		}

		/// <summary>
		/// ネイティブからルートはすでに取得済みの場合に呼ばれます。
		/// </summary>
		public void OnAlreadyPermissionsRoot()
		{
			Debug.Log("RuntimePermissions.OnAlreadyPermissionsRoot()");
			_iRequestPermissionsEvent.Success(null);
        }

		/// <summary>
		/// ネイティブからルートＵＵＩＤを取得に成功した場合に呼ばれます。
		/// </summary>
		public void OnRequestPermissionsResultRoot(string permissionResult)
		{
			Debug.Log("RuntimePermissions.OnRequestPermissionsResultRoot(string permissionResult) : " + (permissionResult == null ? string.Empty : permissionResult));
			if (_iRequestPermissionsEvent == null)
			{
				return;
			}
			// The expected form is name,code entries separated by semicolons, such as
			// "android.permission.CAMERA,0;android.permission.RECORD_AUDIO,-1".
			string[] strings = permissionResult.Split(new string[] { Split[0] }, StringSplitOptions.None);
			if (strings == null || strings.Length == 0)
			{
				_iRequestPermissionsEvent.Failure(null);
				return;
			}

			List<Permission> resultSuccess = new List<Permission>();
			List<Permission> resultFailure = new List<Permission>();
			for (int i = 0,max = strings.Length; i < max; i++)
			{
				string[] p = strings[i].Split(new string[] { Split[1] }, StringSplitOptions.None);
				if(p == null || p.Length == 0)
				{
					continue;
				}
				string s = p[0];
				// An entry with no code part keeps -1 and counts as denied. Only 0, Android's
				// granted value, counts as success.
				int result = -1;
				if (p.Length > 1)
				{
					int.TryParse(p[1], out result);
				}
				if (result == 0)
				{
					resultSuccess.Add(s.ToPermission());
				}
				else
				{
					resultFailure.Add(s.ToPermission());
				}
			}

			// One denial is enough to call Failure, which then receives only the denied list. For
			// the example above, that list is RECORD_AUDIO.
			if (resultFailure.Count == 0)
			{
				_iRequestPermissionsEvent.Success(resultSuccess);
				return;
			}
			_iRequestPermissionsEvent.Failure(resultFailure);

		}


		/// <summary>
		/// ネイティブからルートＵＵＩＤを取得に失敗した場合に呼ばれます。
		/// </summary>
		public void OnRequestPermissionsErrorRoot(string error)
		{
			Debug.Log("RuntimePermissions.OnRequestPermissionsErrorRoot : " + (error == null ? string.Empty : error));
			if (_iRequestPermissionsEvent == null)
			{
				return;
			}
			_iRequestPermissionsEvent.Failure(null);
		}

		public void OnRequestPermissionsResultErrorRoot(string error)
		{
			Debug.Log("RuntimePermissions.OnRequestPermissionsResultErrorRoot : " + (error == null ? string.Empty : error));
			if (_iRequestPermissionsEvent == null)
			{
				return;
			}
			_iRequestPermissionsEvent.Failure(null);
		}

	}

}
