// Stand-in for the ad SDK wrappers: the banner, the interstitial shown before some scene changes
// and the rewarded video. No ad is shown.
using System;
using UnityEngine;

/// <summary>The banner at the bottom of the screen.</summary>
public class AdBanner : MonoBehaviour
{
    public void Initialize() { }
    public void Show() { }
    public void Close() { }
}

/// <summary>The full-screen ad; with none to show, it is closed at once.</summary>
public class AdInterstitial
{
    static AdInterstitial instance;
    public static AdInterstitial Instance { get { return instance ?? (instance = new AdInterstitial()); } }

    public void Show(Action onClosed)
    {
        if (onClosed != null) onClosed();
    }
}

/// <summary>The rewarded video: onReward would be called once one had been watched to the end.</summary>
public class AdReward
{
    static AdReward instance;
    public static AdReward Instance { get { return instance ?? (instance = new AdReward()); } }

    /// <summary>No video is shown, so no reward is given.</summary>
    public void RewardStart(Action onReward) { }
}
