/*
 * Wraps the Supersonic ad SDK as a commerce system for interstitials, rewarded video and an
 * offerwall. Init reads which functions the settings enable for SUPERSONIC, subscribes to SDK
 * events for just those, starts the agent and initialises each enabled unit, counting it in
 * countInit. Every init success or failure event counts down through callbackInit, and the
 * creation callback gets true once all units have reported. Reward and credit events pass their
 * amounts to handlers stored by showOffer and setAddCredites. The fetch methods only set flags,
 * while the show methods call the agent directly.
 */
using System.Collections.Generic;

using MIVIZA.Commerce.Settings;
using UnityEngine;
using UnityEngine.Events;

namespace MIVIZA.Commerce
{
    public class SuperSonicSystem : CommerceSystem, IInterstutialSystem, IOfferSystem, IOfferWallSystem
    {
        /// <summary>
        /// Set in Init from the settings, these flags decide which event groups SetupEvents
        /// subscribes and which units are initialised.
        /// </summary>
        bool isIS;
        bool isRV;
        bool isOW;
        /// <summary>
        /// Number of units whose init result is still pending. For example, with interstitial and
        /// rewarded video enabled it starts at 2, and one success plus one failure bring it to 0.
        /// </summary>
        int countInit;
        /// <summary>
        /// Reward handler taken from the OfferData most recently passed to showOffer.
        /// </summary>
        UnityAction<int> addMoney;
        UnityAction<int> addMoneyWall;

        public SuperSonicSystem() { }

        public override void Init(UnityAction<bool> callback)
        {
            // Stored before any SDK call so that init results arriving later can report through
            // it.
            callbackCreate = callback;
            string appKey = CommerceSettings.SuperSonicID;
            string userID = SystemInfo.deviceUniqueIdentifier;
            List<COMMERCE_FUNC> bufferFunc = CommerceSettings.DictCommerceSystem[COMMERCE_SYSTEM.SUPERSONIC];
            foreach (COMMERCE_FUNC bufFunc in bufferFunc)
            {
                // OFFER turns on rewarded video and MULTIOFFER turns on the offerwall. Any other
                // listed function falls to the default case and changes nothing.
                switch (bufFunc)
                {
                    case COMMERCE_FUNC.INTERSTUTIAL: isIS = true;
                        break;
                    case COMMERCE_FUNC.MULTIOFFER: isOW = true;
                        break;
                    case COMMERCE_FUNC.OFFER: isRV = true;
                        break;
                    default:
                        break;
                }
            }

            // Handlers are attached before start and the init calls, so they are already in place
            // when the init results are raised.
            SetupEvents();
            Supersonic.Agent.start();


            if (isIS)
            {
                Supersonic.Agent.initInterstitial(appKey, userID);
                // If no function is enabled, countInit stays 0 and no init handler is subscribed,
                // so this class never calls callbackCreate.
                countInit++;
            }

            if (isRV)
            {
                Supersonic.Agent.initRewardedVideo(appKey, userID);
                countInit++;
            }

            if (isOW)
            {
                Supersonic.Agent.initOfferwall(appKey, userID);
                SupersonicConfig.Instance.setClientSideCallbacks(true);
                countInit++;
            }
        }

        /// <summary>
        /// Failures count the same as successes, so creation reports true even when some units
        /// failed to initialise.
        /// </summary>
        void callbackInit()
        {
            countInit--;
            if (countInit == 0)
            {
                callbackCreate(true);
            }
        }

        /// <summary>
        /// Passes the pause state to the agent: onPause when pausing, onResume when resuming.
        /// </summary>
        void OnApplicationPause(bool isPaused)
        {
            if (isPaused)
            {
                Supersonic.Agent.onPause();
            }
            else
            {
                Supersonic.Agent.onResume();
            }
        }

        public override void setAutoLoad()
        {
            isAutoLoad = true;
        }

        public override bool isLoadCurrent()
        {
            return isLoad;
        }

        public override void Final()
        {

        }

        #region Interstutial;

        public bool isFetchedInterstutial { get; private set; }

        /// <summary>
        /// Only records the flag; no load is requested from the SDK.
        /// </summary>
        public void fetchInterstutial()
        {
            isFetchedInterstutial = true;
        }

        /// <summary>
        /// The result is reported as true right after the show call, not from the show success or
        /// failure events, whose handlers below are empty.
        /// </summary>
        public void showInterstutial(UnityAction<bool> result)
        {
            Supersonic.Agent.showInterstitial();
            if (result != null)
            {
                result(true);
            }
        }

        #endregion;

        #region Offer;

        public bool isFetchedOffer { get; private set; }

        public void fetchOffer(int typeOffer)
        {
            isFetchedOffer = true;
        }

        /// <summary>
        /// addMoney is replaced on every call, so a reward is credited through the addCredites of
        /// the latest offer shown.
        /// </summary>
        public void showOffer(OfferData data)
        {
            Supersonic.Agent.showRewardedVideo();
            addMoney = data.addCredites;
        }

        #endregion;

        #region Wall;

        public bool isFetchedOfferWall { get; private set; }

        /// <summary>
        /// Must be set before any offerwall credit arrives, because OfferwallAdCreditedEvent calls
        /// addMoneyWall directly.
        /// </summary>
        public void setAddCredites(UnityAction<int> addCredites)
        {
            addMoneyWall = addCredites;
        }

        public void fetchOfferWall()
        {
            isFetchedOfferWall = true;
        }

        public void showOfferWall()
        {
            Supersonic.Agent.showOfferwall();
        }

        #endregion;

        /// <summary>
        /// Each group is subscribed only when its flag is set, so Init must fill the flags before
        /// calling this.
        /// </summary>
        void SetupEvents()
        {
            if (isIS)
            {
                SupersonicEvents.onInterstitialAdClickedEvent += ISAdClicked;
                SupersonicEvents.onInterstitialAdClosedEvent += ISDidClose;
                SupersonicEvents.onInterstitialAvailabilityEvent += ISAvailability;
                SupersonicEvents.onInterstitialInitSuccessEvent += ISInitSuccess;
                SupersonicEvents.onInterstitialInitFailEvent += ISInitFail;
                SupersonicEvents.onInterstitialShowSuccessEvent += ISShowSuccess;
                SupersonicEvents.onInterstitialShowFailEvent += ISShowFail;
            }

            if (isRV)
            {
                SupersonicEvents.onRewardedVideoInitSuccessEvent += RVInitSuccess;
                SupersonicEvents.onRewardedVideoInitFailEvent += RVInitFail;
                SupersonicEvents.onRewardedVideoAdRewardedEvent += RVAdRewarded;
            }

            if (isOW)
            {
                SupersonicEvents.onOfferwallInitSuccessEvent += OfferwallInitSuccessEvent;
                SupersonicEvents.onOfferwallInitFailEvent += OfferwallInitFailEvent;
                SupersonicEvents.onOfferwallOpenedEvent += OfferwallOpenedEvent;
                SupersonicEvents.onOfferwallAdCreditedEvent += OfferwallAdCreditedEvent;
                SupersonicEvents.onOfferwallClosedEvent += OfferwallClosedEvent;
                SupersonicEvents.onOfferwallShowFailEvent += OfferwallShowFailEvent;
                SupersonicEvents.onGetOfferwallCreditsFailEvent += GetOfferwallCreditsFailEvent;
            }
        }

        void DisableEvents()
        {
            SupersonicEvents.onInterstitialAdClickedEvent += ISAdClicked;
            SupersonicEvents.onInterstitialAdClosedEvent += ISDidClose;
            SupersonicEvents.onInterstitialAvailabilityEvent += ISAvailability;
            SupersonicEvents.onInterstitialInitSuccessEvent += ISInitSuccess;
            SupersonicEvents.onInterstitialInitFailEvent += ISInitFail;
            SupersonicEvents.onInterstitialShowSuccessEvent += ISShowSuccess;
            SupersonicEvents.onInterstitialShowFailEvent += ISShowFail;

            // The offerwall handlers are detached here with -=.
            SupersonicEvents.onOfferwallInitSuccessEvent -= OfferwallInitSuccessEvent;
            SupersonicEvents.onOfferwallInitFailEvent -= OfferwallInitFailEvent;
            SupersonicEvents.onOfferwallOpenedEvent -= OfferwallOpenedEvent;
            SupersonicEvents.onOfferwallAdCreditedEvent -= OfferwallAdCreditedEvent;
            SupersonicEvents.onOfferwallClosedEvent -= OfferwallClosedEvent;
            SupersonicEvents.onOfferwallShowFailEvent -= OfferwallShowFailEvent;
            SupersonicEvents.onGetOfferwallCreditsFailEvent -= GetOfferwallCreditsFailEvent;
        }

        /// <summary>
        /// Interstitial init results feed the shared countdown.
        /// </summary>
        void ISInitSuccess()
        {
            callbackInit();
        }

        void ISInitFail(SupersonicError error)
        {
            callbackInit();
        }

        void RVInitSuccess()
        {
            callbackInit();
        }

        void RVInitFail(SupersonicError error)
        {
            callbackInit();
        }

        void RVAdRewarded(int amount)
        {
            // Passes the amount straight to the handler from the latest showOffer.
            addMoney(amount);
        }

        void ISShowSuccess()
        {
        }

        void ISShowFail(SupersonicError error)
        {
        }

        void ISAvailability(bool available)
        {
        }

        void ISAdClicked()
        {
        }

        void ISDidClose()
        {
        }

        /// <summary>
        /// Offerwall init results count down like those of the other units.
        /// </summary>
        void OfferwallInitSuccessEvent()
        {
            callbackInit();
        }

        void OfferwallInitFailEvent(SupersonicError error)
        {
            callbackInit();
        }

        void OfferwallOpenedEvent()
        {
        }

        void OfferwallShowFailEvent(SupersonicError error)
        {
        }

        void OfferwallAdCreditedEvent(Dictionary<string, object> dict)
        {
            Debug.Log(dict["credits"].ToString());
            // The "credits" entry is turned into text and parsed as an int, so a value of 50
            // yields "50" and then 50. int.Parse throws a FormatException if the text is not an
            // integer.
            addMoneyWall(int.Parse(dict["credits"].ToString()));
        }

        void GetOfferwallCreditsFailEvent(SupersonicError error)
        {
        }

        void OfferwallClosedEvent()
        {
        }
    }
}
