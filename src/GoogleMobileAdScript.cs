/*
 * Holds a static self-reference, two static AdMob ad unit ID strings and a public banner view
 * counter.
 */
using UnityEngine;

public class GoogleMobileAdScript : MonoBehaviour {

	public static GoogleMobileAdScript instance { get; private set; }
	
	public static string AdMobMediationID = "ca-app-pub-0000000000000000/0000000000";
	
	public static string AdMobInterstitialID = "ca-app-pub-0000000000000000/0000000001";

	public int bannerViewCount;
}
