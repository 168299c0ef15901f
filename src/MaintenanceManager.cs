/*
 * Each time the panel is enabled, it chooses between the built-in maintenance text and the message
 * in MessageString, which must be set before enabling. A null or empty message shows the built-in
 * text.
 */
using UnityEngine;
using UnityEngine.UI;

public class MaintenanceManager : MonoBehaviour {

  [SerializeField]
  private Text originalText;

  [SerializeField]
  private Text serverText;

  private void OnEnable() {
    if (string.IsNullOrEmpty(MessageString)) {
      originalText.gameObject.SetActive(true);
      serverText.gameObject.SetActive(false);
    }else {
      originalText.gameObject.SetActive(false);
      serverText.text = MessageString;
      serverText.gameObject.SetActive(true);
    }
  }

  public static string MessageString = null;
}
