/*
 * Chooses a localized explanation dialog and starts an Android runtime permission request, always
 * in Awake by default and in OnEnable when enabled. RequestPermissions picks the dialog that
 * matches the device language, falling back to a default language. It then hands the title,
 * message, button and the inherited permission list to the base class. On failure, Failure either
 * asks again or quits the application, depending on _roop and whether a dialog was found.
 */
using System.Collections.Generic;
using UnityEngine;

namespace JALNEDOR
{

    public class PermissionController : PermissionControllerBase
	{
		//-------------------------------------------------------------------------
		//　様々な変数
		//-------------------------------------------------------------------------
		[SerializeField]
		protected bool _onEnable;
		/// <summary>
		/// Holds the dialog chosen by the latest RequestPermissions call; Failure reads it to
		/// decide between retrying and quitting.
		/// </summary>
		protected RuntimePermissionsDialog _useDialog;

		[SerializeField]
		protected bool _awake = true;
		[SerializeField]
		protected bool _use = true;
		[SerializeField]
		protected bool _roop = true;
		[SerializeField]
		protected bool _useDefaultDialog = true;
		[SerializeField]
		protected SystemLanguage _defaultDialogLanguage = SystemLanguage.English;
		/// <summary>
		/// インスペクターからダイアログを設定します。
		/// </summary>
		[SerializeField]
		protected RuntimePermissionsDialog[] _dialog =
		{
			new RuntimePermissionsDialog(SystemLanguage.Japanese,"当アプリのご利用について","Android6.0以上のバージョンで当アプリをご利用の場合、アクセス権限の許可が必要です。\r\nアクセス権限の許可がない場合、当アプリをご利用できませんのであらかじめご了承ください。\r\nアクセス権限の変更は端末の設定画面よりいつでも変更できます。","次へ"),
			new RuntimePermissionsDialog(SystemLanguage.English,"Regarding the use of this app","When using this app with Android 6.0 or later versions, access permission is required.\r\nPlease note that this app cannot be used without access permission.\r\nAccess permission can be changed in the device settings screen at any time.","OK"),
		};


		//-------------------------------------------------------------------------
		//　Unityルーチン
		//-------------------------------------------------------------------------

		protected virtual void Awake()
		{
			if (_awake)
			{
				RequestPermissions();
			}
		}


		protected virtual void OnEnable()
		{
			// If both _awake and _onEnable are set, the base class ignores the second request at
			// startup while the first is still pending.
			if (_onEnable)
			{
				RequestPermissions();
			}
		}




		/// <summary>
		/// パーミッションのリクエストを開始します。
		/// </summary>
		public virtual void RequestPermissions()
        {
			//システム言語を元にダイアログを取得
			SystemLanguage systemLanguage = Application.systemLanguage;
			_useDialog = GetDialogFromLanguage(systemLanguage,_dialog);
			//現在のシステム言語に一致するものがなく、かつデフォルトの言語があるなら取得
			if(_useDefaultDialog && _useDialog == null)
			{
				// This step is skipped when the device language is the default one, since the
				// first lookup already found nothing for it. For example, French with an English
				// default falls back to the English entry.
				if(systemLanguage != _defaultDialogLanguage)
				{
					_useDialog = GetDialogFromLanguage(_defaultDialogLanguage, _dialog);
				}
			}

			if(_useDialog == null)
            {
				// Without a dialog the request still goes out, with the dialog turned off and
				// empty texts.
				RequestPermissions(this, false, string.Empty, string.Empty, string.Empty, _permissions);
				return;
            }
			RequestPermissions(this, _use, _useDialog.Title, _useDialog.Messsge, _useDialog.Button, _permissions);
        }

		/// <summary>
		/// Returns the first entry whose language matches, skipping null entries. Returns null when
		/// nothing matches or the array is null or empty.
		/// </summary>
		protected virtual RuntimePermissionsDialog GetDialogFromLanguage(SystemLanguage systemLanguage,params RuntimePermissionsDialog[] dialog)
        {
			if (dialog == null || dialog.Length == 0)
			{
				return null;
			}
			for (int i = 0, max = dialog.Length; i < max; i++)
			{
				RuntimePermissionsDialog runtimePermissionsDialog = dialog[i];
				if(runtimePermissionsDialog == null)
                {
					continue;
                }
				if (runtimePermissionsDialog.SystemLanguage == systemLanguage)
				{
					return runtimePermissionsDialog;
				}
			}
			return null;
		}

		/// <summary>
		/// パーミッション取得失敗時の処理です。
		/// </summary>
		/// <param name="failurePermissions"></param>
		public override void Failure(List<Permission> failurePermissions)
        {
			base.Failure(failurePermissions);
			// A retry runs the language lookup again, and it can start because base.Failure has
			// already cleared the in-flight flag.
			if(!_roop || _useDialog == null)
            {
				Application.Quit();
				return;
            }
			RequestPermissions();
		}
	}

}
