/*
 * Shows the opponent popup in disconnect mode or retry mode; the retry button calls
 * OnlineGameController only in retry mode.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnemyPopUp : MonoBehaviour {

	[SerializeField]
	private OnlineGameController onlineGameController;
	[SerializeField]
	private Text popUpDisconnectText;
	[SerializeField]
	private Text popUpRetryText;

	private bool disconnect = false;

	public void Initialize(bool disconnect){
		this.disconnect = disconnect;
		if (disconnect) {
			popUpDisconnectText.gameObject.SetActive (true);
			popUpRetryText.gameObject.SetActive (false);
		} else {
			popUpDisconnectText.gameObject.SetActive (false);
			popUpRetryText.gameObject.SetActive (true);
		}
		// Turning the object off and on again makes OnEnable and any enable-time animation run
		// again, even if the popup was already shown.
		this.gameObject.SetActive (false);
		this.gameObject.SetActive (true);
	}

	public void RetryButton(){
		if (!disconnect) {
			onlineGameController.NetworkRetry ();
		}
	}
}
