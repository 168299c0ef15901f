/*
 * Builds a feedback mail and opens it in the device's mail app. The dropdown offers localized
 * categories. OpenMailer checks and normalizes the Gmail entry, then picks the description
 * template whose index matches the chosen category. It appends a fixed header plus device and
 * account details, percent-encodes subject and body into a mailto URL, opens it and hides the
 * panel. Japanese users get Japanese strings; every other language gets the English ones.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FeedBackManager : MonoBehaviour {

	private const string MailAddressDfault = "feedback@mail.example";
	/// <summary>
	/// PlayerPrefs key for the recipient; MailAddress falls back to the default constant when
	/// nothing is stored.
	/// </summary>
	private const string MailAddressKey = "ContactManager.MailAddressKey";

	[SerializeField]
	private Dropdown dropdown;

	[SerializeField]
	private InputField gmailInputField;
	[SerializeField]
	private Text defaultLabel;

	[SerializeField]
	private Text desLabel;

	[SerializeField]
	private Text errorLabel;

	[SerializeField]
	private Text[] toggleText;

	/// <summary>
	/// Kept so that a new error can stop the previous hide timer.
	/// </summary>
	private Coroutine gmailErrorCoroutine;

	const string ExampleGmail = "etc@gmail.com";

	int nowSelectToggleIndex;
	int dropDownIndex;
	public static string MailAddress{
		get{
			return PlayerPrefs.GetString(MailAddressKey, MailAddressDfault);
		}
		set {
			PlayerPrefs.SetString(MailAddressKey, value);
		}
	}


	const string NEW_LINE_STRING = "\n";
	const string CAUTION_STATEMENT_BAR = "---------";

	/// <summary>
	/// The category and description lists are parallel: entry i of one belongs to entry i of the
	/// other.
	/// </summary>
	private List<string> PopupList{
		get {
			if (Language.NowLanguage == Language.LANGUAGE.Japanese) {
				return popupListString;
			} else {
				return popupListStringEn;
			}
		}
	}

	private List<string> Description {
		get {
			if (Language.NowLanguage == Language.LANGUAGE.Japanese) {
				return descriptionList;
			} else {
				return descriptionListEn;
			}
		}
	}

	public void SetText(){
		if(defaultLabel != null){
      defaultLabel.text = (Language.NowLanguage == Language.LANGUAGE.Japanese ? "例：" : "e.g.:") + ExampleGmail;
		}
		if (desLabel != null) {
			desLabel.gameObject.SetActive (true);
		}
		if (errorLabel != null)  {
      if (Language.NowLanguage == Language.LANGUAGE.Japanese) {
				errorLabel.text = "Gmailアドレスを入力してください！";
			} else {
				errorLabel.text = "Please enter the Gmail.";
			}
			errorLabel.gameObject.SetActive (false);
		}
	}


	// Use this for initialization
	void Start () {
		SetText ();
		DropDownSet ();
	}
	
	void GmailError(){
		if (desLabel != null) {
			desLabel.gameObject.SetActive (false);
		}

		if (errorLabel != null) {
			errorLabel.gameObject.SetActive (true);
			// Restarting the coroutine keeps the message up for a full two seconds after the
			// latest error.
			if (gmailErrorCoroutine != null) {
				StopCoroutine (gmailErrorCoroutine);
			}
			gmailErrorCoroutine = StartCoroutine (GmailErrorTextDelete ());
		}
	}

	IEnumerator GmailErrorTextDelete(){
		yield return new WaitForSeconds (2);
		errorLabel.gameObject.SetActive (false);
	}

	public void OpenMailer(){
		// Rejects missing fields, an empty entry, or an entry still equal to the example label.
		if((null == gmailInputField)||(null == defaultLabel)||
			gmailInputField.text == defaultLabel.text || string.IsNullOrEmpty(gmailInputField.text)) {
			GmailError();
			return;
		}

		var index = gmailInputField.text.IndexOf ("@");
		if (index > 0) {
			gmailInputField.text = gmailInputField.text.Substring (0, index);
			gmailInputField.text += "@gmail.com";
		} else if(index == 0)
		{
			GmailError();
			return;
		}else {
			gmailInputField.text += "@gmail.com";
		}

		var mailTitle = Application.productName;
		if(dropdown != null){
			mailTitle += " 【" + dropdown.captionText.text + "】";
		}

		var deviceModel = SystemInfo.deviceModel;
		var attention = CAUTION_STATEMENT_BAR + (Language.NowLanguage == Language.LANGUAGE.Japanese ? "以下の内容はそのままで" : "The followings are as it below") + "---------" + NEW_LINE_STRING;
    string des = string.Empty;

    List<string> popupList = new List<string>();
		popupList = PopupList;

		// Finds the chosen category by its caption text, not by index. Null entries are skipped,
		// and if nothing matches the body starts empty.
		for (int i = 0, n = popupList.Count; i < n; i++){
			if (popupList [i] == null) {
				continue;
			}
			if(popupList[i] == dropdown.captionText.text) {
				des = Description [i];
				break;
			}
		}

		string body = des;
		// The format string places the attention line after two blank lines.
		body += string.Format ( NEW_LINE_STRING + NEW_LINE_STRING + "{0}" + NEW_LINE_STRING, attention);

		if((null != gmailInputField)){
			body += "Gmail    : " + gmailInputField.text + NEW_LINE_STRING;
		}
		body += "UserID   : " +  SaveData.GenerateId + NEW_LINE_STRING;
		body += "Ver      : " + Application.version + NEW_LINE_STRING;
		body += "OS       : " + SystemInfo.operatingSystem + NEW_LINE_STRING;
		body += "Device   : " + deviceModel + NEW_LINE_STRING;
		body += "Language : " + Application.systemLanguage.ToString() + NEW_LINE_STRING;
		body += "Name     : " + SaveData.UserName + NEW_LINE_STRING;
		body += "PreID    : " + SaveData.OldGenerateId + NEW_LINE_STRING;

		// EscapeDataString percent-encodes spaces, newlines, brackets, & and ? so they survive
		// inside the mailto query without splitting its parameters.
		body = System.Uri.EscapeDataString(body);
		mailTitle = System.Uri.EscapeDataString(mailTitle);

		Application.OpenURL("mailto:" + MailAddress + "?subject=" + mailTitle + "&body=" + body);
		gameObject.SetActive(false);
	}

	public void OnValueChangedDropDown(int result){
	}
	public void OnValueChangedInputField(string result){
	}
	public void OnValueChengeToggle(int index){
		Debug.Log (index);
		nowSelectToggleIndex = index;
	}

	public void DropDownSet(){
		// Options are appended to those already in the dropdown. dropDownIndex, which stays 0
		// until DropDownChange stores a value, selects the caption.
		if (dropdown) {
			if (Language.NowLanguage == Language.LANGUAGE.Japanese) {
				for (int i = 0; i < popupListString.Count; i++) {
					dropdown.options.Add (new Dropdown.OptionData (popupListString [i]));
				}
				dropdown.value = dropDownIndex;
				dropdown.captionText.text = popupListString [dropdown.value];
			} else {
				for (int i = 0; i < popupListStringEn.Count; i++) {
					dropdown.options.Add (new Dropdown.OptionData (popupListStringEn [i]));
				}
				dropdown.value = dropDownIndex;
				dropdown.captionText.text = popupListStringEn [dropdown.value];
			}
		}
	}

	public void DropDownChange() {
		// Keeps the chosen index for the next DropDownSet.
		dropDownIndex = dropdown.value;
	}

	public static bool ContactFlag = false;

	private static readonly List<string> popupListString = new List<string>() {
		"バグ報告",
		"未反映商品",
		"その他"
	};

	private static readonly List<string> popupListStringEn = new List<string>() {
		"Bug report",
		"Item not received",
		"Other"
	};

	private static readonly List<string> descriptionList = new List<string>() {
		"どのようなバグですか？\n・\n\nどのタイミングで発生しましたか？\n・\n\nその他ご自由に入力してください。\n・",
		"未反映の商品名・個数を入力してください。\n・",
		"ご自由に入力してください。\n・"
	};

	private static readonly List<string> descriptionListEn = new List<string>() {
		"How is this bug?\n･\n\nWhen it happened?\n･\n\nPlease input anything you want to tell us.\n･",
		"Please input the item and its qty which didn't receive.\n･",
		"Please type anything you want to .\n・"
	};
}
