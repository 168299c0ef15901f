/*
 * Base component that starts a runtime permission request through RuntimePermissions and receives
 * the outcome as an IRequestPermissionsEvent. A new request is refused while another is pending.
 * Success and Failure clear that state and then fire the UnityEvents assigned in the inspector.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace JALNEDOR
{
    /// <summary>
    /// IRequestPermissionsEventインターフェースを実装しています。
    /// </summary>
    public abstract class PermissionControllerBase : MonoBehaviour, IRequestPermissionsEvent
    {
		//-------------------------------------------------------------------------
		//　様々な変数
		//-------------------------------------------------------------------------

		/// <summary>
		/// インスペクターからパーミッションを設定します。
		/// </summary>
		[SerializeField]
		protected Permission[] _permissions;

		/// <summary>
		/// インスペクターからSuccessのイベントを設定します。
		/// </summary>
		[SerializeField]
		protected UnityEvent _successEvent;

		/// <summary>
		/// インスペクターからFalureのイベントを設定します。
		/// </summary>
		[SerializeField]
		protected UnityEvent _failureEvent;

		/// <summary>
		/// パーミッションを取得中はtrueです。
		/// </summary>
		protected virtual bool IsRuntime { get; private set; }


		/// <summary>
		/// パーミッションのリクエストを開始します。
		/// </summary>
		public virtual void RequestPermissions(IRequestPermissionsEvent iRuntimePermissionsEvent, bool useDialog, string title, string message, string button, params Permission[] permissions)
		{
			// Only one request runs at a time. IsRuntime stays true until Success or Failure runs,
			// so if neither is ever called back, every later request is dropped.
			if (IsRuntime)
            {
				return;
            }
			IsRuntime = true;
			// The static call makes iRuntimePermissionsEvent the receiver of the native callbacks.
			RuntimePermissions.RequestPermissions(iRuntimePermissionsEvent, useDialog, title, message, button, permissions);
		}

		/// <summary>
		/// パーミッションのリクエストを開始します。
		/// </summary>
		public virtual void RequestPermissions(IRequestPermissionsEvent iRuntimePermissionsEvent, bool useDialog, string title, string message, string button)
        {
			// Uses the inspector's permission list instead of an explicit one.
			RequestPermissions(iRuntimePermissionsEvent, useDialog, title, message, button, _permissions);
        }

		/// <summary>
		/// パーミッション取得成功時の処理です。
		/// </summary>
		/// <param name="successPermissions"></param>
		public virtual void Success(List<Permission> successPermissions)
		{
			// The flag is cleared before the event fires, so a listener can start a new request at
			// once.
			IsRuntime = false;
			if (_successEvent != null)
			{
				_successEvent.Invoke();
			}
		}

		/// <summary>
		/// パーミッション取得失敗時の処理です。
		/// </summary>
		/// <param name="failurePermissions"></param>
		public virtual void Failure(List<Permission> failurePermissions)
		{
			IsRuntime = false;
			if (_failureEvent != null)
			{
				_failureEvent.Invoke();
			}
		}

    }

}
