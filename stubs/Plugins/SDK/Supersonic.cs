// Stand-in for the Supersonic SDK: not available; init and show of interstitial and offerwall, and init of rewarded video, fire their failure events on the next frame; showing a rewarded video answers nothing.
using System;
using System.Collections.Generic;
using UnityEngine;

public class SupersonicError
{
    readonly string description;
    internal SupersonicError(string description) { this.description = description; }
    public override string ToString() => description;
}

public class SupersonicConfig
{
    public static SupersonicConfig Instance { get; } = new SupersonicConfig();
    public void setClientSideCallbacks(bool enabled) { }
}

public class Supersonic
{
    public static Supersonic Agent { get; } = new Supersonic();
    static readonly SupersonicError notAvailable = new SupersonicError("Supersonic is not available");

    public void start() { }
    /// <summary>
    /// These lifecycle calls do nothing in this stub, whereas the real agent passes the app's pause
    /// and resume on to its native SDK.
    /// </summary>
    public void onPause() { }
    public void onResume() { }
    public void initInterstitial(string appKey, string userId) => SdkCallbacks.Later(() => SupersonicEvents.InterstitialInitFailed(notAvailable));
    public void initRewardedVideo(string appKey, string userId) => SdkCallbacks.Later(() => SupersonicEvents.RewardedVideoInitFailed(notAvailable));
    public void initOfferwall(string appKey, string userId) => SdkCallbacks.Later(() => SupersonicEvents.OfferwallInitFailed(notAvailable));
    public void showInterstitial() => SdkCallbacks.Later(() => SupersonicEvents.InterstitialShowFailed(notAvailable));
    public void showRewardedVideo() { }
    public void showOfferwall() => SdkCallbacks.Later(() => SupersonicEvents.OfferwallShowFailed(notAvailable));
}

public class SupersonicEvents : MonoBehaviour
{
    /// <summary>
    /// This stub never raises these success events, nor the availability, reward and credit events
    /// below; only the failure events that the agent's methods trigger ever fire.
    /// </summary>
    public static event Action onInterstitialAdClickedEvent, onInterstitialAdClosedEvent, onInterstitialInitSuccessEvent, onInterstitialShowSuccessEvent,
        onOfferwallInitSuccessEvent, onOfferwallOpenedEvent, onOfferwallClosedEvent, onRewardedVideoInitSuccessEvent;
    public static event Action<bool> onInterstitialAvailabilityEvent;
    public static event Action<SupersonicError> onInterstitialInitFailEvent, onInterstitialShowFailEvent, onOfferwallInitFailEvent, onOfferwallShowFailEvent,
        onGetOfferwallCreditsFailEvent, onRewardedVideoInitFailEvent;
    public static event Action<int> onRewardedVideoAdRewardedEvent;
    public static event Action<Dictionary<string, object>> onOfferwallAdCreditedEvent;

    internal static void InterstitialInitFailed(SupersonicError error) => onInterstitialInitFailEvent?.Invoke(error);
    internal static void InterstitialShowFailed(SupersonicError error) => onInterstitialShowFailEvent?.Invoke(error);
    internal static void RewardedVideoInitFailed(SupersonicError error) => onRewardedVideoInitFailEvent?.Invoke(error);
    internal static void OfferwallInitFailed(SupersonicError error) => onOfferwallInitFailEvent?.Invoke(error);
    internal static void OfferwallShowFailed(SupersonicError error) => onOfferwallShowFailEvent?.Invoke(error);
}
