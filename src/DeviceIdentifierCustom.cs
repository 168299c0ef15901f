/*
 * Keeps a device ID that stays the same across app runs. On the first read it copies
 * SystemInfo.deviceUniqueIdentifier into PlayerPrefs and saves it, and every later read returns
 * that stored string.
 */
using UnityEngine;

/// <summary>
/// デバイスユニークが同じアプリで保存し続けて端末IDを保持する
/// Singleton
/// </summary>
public class DeviceIdentifierCustom : MonoBehaviour
{
    const string AnalyticsDeviceIdentifierSave = "AnalyticsDeviceIdentifierSave";
    static string AnalyticsDeviceIdentifier
    {
        get
        {
            return PlayerPrefs.GetString(AnalyticsDeviceIdentifierSave);
        }
        set
        {
            PlayerPrefs.SetString(AnalyticsDeviceIdentifierSave, value);
        }
    }

    //端末ID情報
    public static string DeviceIdentifier
    {
        get
        {
            // An empty stored value counts as unset, so the ID is fetched and written to disk only
            // on that first access.
            if(string.IsNullOrEmpty(AnalyticsDeviceIdentifier))
            {
                AnalyticsDeviceIdentifier = SystemInfo.deviceUniqueIdentifier;
                PlayerPrefs.Save();

                return AnalyticsDeviceIdentifier;
            }

            return AnalyticsDeviceIdentifier;
        }
    }
}
