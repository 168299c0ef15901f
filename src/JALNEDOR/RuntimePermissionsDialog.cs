/*
 * A serializable, read-only record of one permission dialog: the language it applies to, plus its
 * title, message and button texts. The SerializeField fields let the inspector edit it, while code
 * gets only getters. PermissionController matches SystemLanguage against the device language to
 * pick one.
 */
using UnityEngine;

namespace JALNEDOR
{
    [System.Serializable]
    public class RuntimePermissionsDialog
	{
		[SerializeField]
		protected SystemLanguage _language;
		[SerializeField]
		protected string _title;
		[SerializeField]
		protected string _messsge;
		[SerializeField]
		protected string _button;

		public RuntimePermissionsDialog(SystemLanguage language, string title,string messsge,string button)
        {
			_language = language;
			_title = title;
			_messsge = messsge;
			_button = button;
        }

		public SystemLanguage SystemLanguage
        {
			get
            {
				return _language;
            }
        }

        public string Title
        {
            get
            {
				return _title;
            }
        }
		public string Messsge
		{
			get
			{
				return _messsge;
			}
		}

		public string Button
        {
			get
            {
				return _button;
            }
        }
	}

}
