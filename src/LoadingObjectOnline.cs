/*
 * Loading overlay for online matching. Each time it is enabled, it starts a countdown from the
 * server-provided force-escape time and reveals a cancel button when the countdown runs out, but
 * only while the force-escape flag equals 1. Pressing cancel hides the overlay and
 * force-disconnects.
 */
using UnityEngine;

public class LoadingObjectOnline : MonoBehaviour
{
    [SerializeField]
    private GameObject cancelButtonImage;

    private float activeTimer;

    //***************************
    // 強制終了
    //***************************
    private void OnEnable()
    {
        activeTimer = ServerSave.OnlineMatchingForceEscapeTime;
        cancelButtonImage.gameObject.SetActive(false);
    }

    private void Update()
    {
        if (ServerSave.OnlineMatchingForceEscapeUse != 1)
        {
            return;
        }

        // Unscaled time keeps the countdown running even when Time.timeScale is zero.
        activeTimer -= Time.unscaledDeltaTime;
        if (activeTimer < 0)
        {
            cancelButtonImage.gameObject.SetActive(true);
        }
    }

    public void MatchingCancelButton()
    {
        this.gameObject.SetActive(false);
        NetworkManagerCustom.Instance.ForceDisconnect();
    }
}
