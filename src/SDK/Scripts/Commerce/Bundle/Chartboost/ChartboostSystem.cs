/*
 * Connects the Chartboost SDK to the commerce layer as both an interstitial system and a
 * rewarded-video system. Init sets the SDK options and reports success at once. The fetch calls
 * ask the SDK to cache an ad at the default location, and the SDK events hooked in OnEnable set or
 * clear the fetched flags when caching succeeds or fails. Showing a rewarded video first stores
 * the caller's credit callback, which the completion event later calls with the reward amount.
 * Closing an interstitial immediately requests the next one.
 */
namespace MIVIZA.Commerce {

    using UnityEngine;
    using UnityEngine.Events;
    using ChartboostSDK;

    public class ChartboostSystem : CommerceSystem, IInterstutialSystem, IOfferSystem {
        /// <summary>
        /// Credit callback taken from the last OfferData passed to showOffer;
        /// didCompleteRewardedVideo calls it, so a video has to be shown through showOffer before a
        /// completion event can credit anything.
        /// </summary>
        UnityAction<int> addMoney;

        public ChartboostSystem() { }

        public override void Init(UnityAction<bool> callback) {
            // Turns off the confirmation pause on clicks and turns on automatic caching, so the
            // SDK reloads ads without explicit requests.
            Chartboost.setShouldPauseClickForConfirmation(false);
            Chartboost.setAutoCacheAds(true);
            // Both flags stay false until a cache event reports a ready ad.
            isFetchedOffer = false;
            isFetchedInterstutial = false;
            // Success is reported synchronously; no SDK start-up event is awaited here.
            callback(true);
        }

        public override void setAutoLoad() {
            isAutoLoad = true;
            // Caches an interstitial right away so that one can be ready once auto-load is
            // switched on.
            Chartboost.cacheInterstitial(CBLocation.Default);
        }

        public override bool isLoadCurrent() {
            return isLoad;
        }

        #region Offerwall;

        /// <summary>
        /// Set true by didCacheRewardedVideo and false by a rewarded-video load failure.
        /// </summary>
        public bool isFetchedOffer { get; private set; }

        public void fetchOffer(int typeOffer) {
            Chartboost.cacheRewardedVideo(CBLocation.Default);
        }

        public void showOffer(OfferData data) {
            // Stored before the video is shown so the later completion event knows whom to credit.
            addMoney = data.addCredites;
            Chartboost.showRewardedVideo(CBLocation.Default);
        }

        #endregion;

        #region Interstutial;

        /// <summary>
        /// Set true by didCacheInterstitial and false by didFailToLoadInterstitial.
        /// </summary>
        public bool isFetchedInterstutial { get; private set; }

        public void fetchInterstutial() {
            Chartboost.cacheInterstitial(CBLocation.Default);
        }

        public void showInterstutial(UnityAction<bool> result) {
            Chartboost.showInterstitial(CBLocation.Default);
        }

        #endregion;

        public override void Final() {
            // Removes this component; Unity then runs OnDisable, which unhooks the SDK events.
            Destroy(this);
        } 

        /// <summary>
        /// Hooks the interstitial and rewarded-video events while the component is enabled;
        /// OnDisable removes these same subscriptions.
        /// </summary>
        void OnEnable() {
            Chartboost.didFailToLoadInterstitial += didFailToLoadInterstitial;
            Chartboost.didDismissInterstitial += didDismissInterstitial;
            Chartboost.didCloseInterstitial += didCloseInterstitial;
            Chartboost.didClickInterstitial += didClickInterstitial;
            Chartboost.didCacheInterstitial += didCacheInterstitial;
            Chartboost.shouldDisplayInterstitial += shouldDisplayInterstitial;
            Chartboost.didDisplayInterstitial += didDisplayInterstitial;
            Chartboost.didFailToLoadRewardedVideo += didFailToLoadRewardedVideo;
            Chartboost.didDismissRewardedVideo += didDismissRewardedVideo;
            Chartboost.didCloseRewardedVideo += didCloseRewardedVideo;
            Chartboost.didClickRewardedVideo += didClickRewardedVideo;
            Chartboost.didCacheRewardedVideo += didCacheRewardedVideo;
            Chartboost.shouldDisplayRewardedVideo += shouldDisplayRewardedVideo;
			Chartboost.didCompleteRewardedVideo += didCompleteRewardedVideo;
			Chartboost.didDisplayRewardedVideo += didDisplayRewardedVideo;
        }

        void OnDisable() {
            Chartboost.didFailToLoadInterstitial -= didFailToLoadInterstitial;
            Chartboost.didDismissInterstitial -= didDismissInterstitial;
            Chartboost.didCloseInterstitial -= didCloseInterstitial;
            Chartboost.didClickInterstitial -= didClickInterstitial;
            Chartboost.didCacheInterstitial -= didCacheInterstitial;
            Chartboost.shouldDisplayInterstitial -= shouldDisplayInterstitial;
            Chartboost.didDisplayInterstitial -= didDisplayInterstitial;
            Chartboost.didFailToLoadRewardedVideo -= didFailToLoadRewardedVideo;
            Chartboost.didDismissRewardedVideo -= didDismissRewardedVideo;
            Chartboost.didCloseRewardedVideo -= didCloseRewardedVideo;
            Chartboost.didClickRewardedVideo -= didClickRewardedVideo;
            Chartboost.didCacheRewardedVideo -= didCacheRewardedVideo;
            Chartboost.shouldDisplayRewardedVideo -= shouldDisplayRewardedVideo;
			Chartboost.didCompleteRewardedVideo -= didCompleteRewardedVideo;
			Chartboost.didDisplayRewardedVideo -= didDisplayRewardedVideo;
			Chartboost.willDisplayVideo -= willDisplayVideo;
        }

        private void didFailToLoadInterstitial(CBLocation location, CBImpressionError error) {
            isFetchedInterstutial = false;
        }

		private void didDismissInterstitial(CBLocation location) {
		}

		/// <summary>
		/// Requests the next interstitial as soon as one closes, so another is cached for the next
		/// show.
		/// </summary>
		private void didCloseInterstitial(CBLocation location) {
            fetchInterstutial();
        }

		/// <summary>
		/// A click clears the base class's isLoad flag, which isLoadCurrent reports back.
		/// </summary>
		private void didClickInterstitial(CBLocation location) {
            isLoad = false;
		}

		private void didCacheInterstitial(CBLocation location) {
            isFetchedInterstutial = true;
		}

		/// <summary>
		/// Returning true lets the SDK display each interstitial it is asked to show.
		/// </summary>
		private bool shouldDisplayInterstitial(CBLocation location) {
			return true;
		}

		private void didDisplayInterstitial(CBLocation location) {
		}

		private void didFailToLoadRewardedVideo(CBLocation location, CBImpressionError error) {
            isFetchedOffer = false;
        }

		private void didDismissRewardedVideo(CBLocation location) {
		}

		private void didCloseRewardedVideo(CBLocation location) {
		}

		private void didClickRewardedVideo(CBLocation location) {
		}

		private void didCacheRewardedVideo(CBLocation location) {
            isFetchedOffer = true;
        }

		/// <summary>
		/// Returning true lets the SDK display each rewarded video it is asked to show.
		/// </summary>
		private bool shouldDisplayRewardedVideo(CBLocation location) {
			return true;
		}

		/// <summary>
		/// Passes the SDK's reward amount straight to the callback saved by showOffer; a reward of
		/// 50 credits 50.
		/// </summary>
		private void didCompleteRewardedVideo(CBLocation location, int reward) {
            addMoney(reward);
        }

		private void didDisplayRewardedVideo(CBLocation location) {
		}

		private void willDisplayVideo(CBLocation location) {
		}

		private void didFailToLoadMoreApps(CBLocation location, CBImpressionError error) {
		}

		private void didDismissMoreApps(CBLocation location) {
		}

		private void didCloseMoreApps(CBLocation location) {
		}

		private void didClickMoreApps(CBLocation location) {
		}

		private void didCacheMoreApps(CBLocation location) {
		}

		private bool shouldDisplayMoreApps(CBLocation location) {
			return true;
		}

		private void didDisplayMoreApps(CBLocation location) {
		}

		private void didFailToRecordClick(CBLocation location, CBClickError error) {
		}

		private void didCacheInPlay(CBLocation location) {
		}

		private void didFailToLoadInPlay(CBLocation location, CBImpressionError error) {
		}

		private void didPauseClickForConfirmation() {
		}
    }
}
