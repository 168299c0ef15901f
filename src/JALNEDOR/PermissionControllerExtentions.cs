/*
 * A variant of PermissionController that withholds the explanation dialog for the first requests
 * and loads another scene once permissions are granted. ExecuteInEditMode lets its Awake run in
 * the editor too.
 */
using System.Collections.Generic;
using UnityEngine;

namespace JALNEDOR
{
    [ExecuteInEditMode]
    public class PermissionControllerExtentions : PermissionController
    {
		//-------------------------------------------------------------------------
		//　様々な変数
		//-------------------------------------------------------------------------
		protected int _invalidDialogCounter = 0;

		[SerializeField]
        protected int _invalidDialogCount = 1;


		[SerializeField]
		protected int _nextScene = 1;

		protected override void Awake()
		{
			base.Awake();
		}



		/// <summary>
		/// パーミッションのリクエストを開始します。
		/// </summary>
		public override void RequestPermissions(IRequestPermissionsEvent iRuntimePermissionsEvent, bool useDialog, string title, string message, string button, params Permission[] permissions)
		{
			// The dialog is allowed only once the counter reaches _invalidDialogCount. With the
			// default of 1, the first request goes out without it, and a retry after Failure may
			// show it. The counter grows even when the base class ignores the call.
			useDialog &= (_invalidDialogCount <= _invalidDialogCounter);
			_invalidDialogCounter++;
			base.RequestPermissions(iRuntimePermissionsEvent, useDialog, title, message, button, permissions);
		}

		/// <summary>
		/// パーミッション取得成功時の処理です。
		/// </summary>
		/// <param name="successPermissions"></param>
		public override void Success(List<Permission> successPermissions)
        {
			base.Success(successPermissions);
			// _nextScene is a build index.
			Application.LoadLevel(this._nextScene);
		}
    }

}
