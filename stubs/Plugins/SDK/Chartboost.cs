// Stand-in for the Chartboost SDK: ads never load; every cache or show request fires its failure event (NoAdFound) on the next frame.
using System;
using UnityEngine;

namespace ChartboostSDK
{
    public sealed class CBLocation
    {
        public static readonly CBLocation Default = new CBLocation("Default");
        readonly string name;
        CBLocation(string name) { this.name = name; }
        public override string ToString() => name;
    }

    /// <summary>
    /// Only NoAdFound is defined here, while the Chartboost SDK's CBImpressionError lists many
    /// other errors.
    /// </summary>
    public enum CBImpressionError { NoAdFound }

    public class Chartboost : MonoBehaviour
    {
        public static event Action<CBLocation, CBImpressionError> didFailToLoadInterstitial, didFailToLoadRewardedVideo;
        public static event Action<CBLocation> didDismissInterstitial, didCloseInterstitial, didClickInterstitial, didCacheInterstitial, didDisplayInterstitial,
            didDismissRewardedVideo, didCloseRewardedVideo, didClickRewardedVideo, didCacheRewardedVideo, didDisplayRewardedVideo, willDisplayVideo;
        public static event Func<CBLocation, bool> shouldDisplayInterstitial, shouldDisplayRewardedVideo;
        public static event Action<CBLocation, int> didCompleteRewardedVideo;

        /// <summary>
        /// Both setters ignore their argument here, whereas the Chartboost SDK applies the setting.
        /// </summary>
        public static void setShouldPauseClickForConfirmation(bool shouldPause) { }
        public static void setAutoCacheAds(bool autoCacheAds) { }

        public static void cacheInterstitial(CBLocation location) => FailInterstitial(location);
        public static void showInterstitial(CBLocation location) => FailInterstitial(location);
        public static void cacheRewardedVideo(CBLocation location) => FailRewardedVideo(location);
        public static void showRewardedVideo(CBLocation location) => FailRewardedVideo(location);

        static void FailInterstitial(CBLocation location) =>
            SdkCallbacks.Later(() => didFailToLoadInterstitial?.Invoke(location, CBImpressionError.NoAdFound));
        static void FailRewardedVideo(CBLocation location) =>
            SdkCallbacks.Later(() => didFailToLoadRewardedVideo?.Invoke(location, CBImpressionError.NoAdFound));
    }
}
