/*
 * Connects the NativeX SDK to the commerce layer. It uses separate ad placements for interstitials
 * (MAINMENU), rewarded offers (LEVELCOMPLETE) and the offer wall (STOREOPEN). Init builds the iOS
 * and Android configurations from the shared NativeX ID and starts the SDK, but it holds back the
 * caller's callback until the SDK's initialize event fires. A flag routes reward events: a reward
 * that follows showOffer goes to the offer callback, and any other reward goes to the wall
 * callback set through setAddCredites.
 */
using MIVIZA.Commerce.Settings;
using UnityEngine;
using UnityEngine.Events;

namespace MIVIZA.Commerce
{
    public class NativeXSystem : CommerceSystem, IInterstutialSystem, IOfferSystem, IOfferWallSystem
    {
        /// <summary>
        /// Platform configurations built in Init and passed together to NativeXCore.initialization.
        /// </summary>
        public static NativeXAndroid android;
        public static NativeXiOS iOS;
        private bool isOfferReward;
        UnityAction<int> addMoney;
        UnityAction<int> addMoneyWall;

        public NativeXSystem() { }

        public override void Init(UnityAction<bool> callback)
        {
            // Stored so that didSDKInititialize can finish start-up later; Init itself never calls
            // it.
            callbackCreate = callback;
            iOS = new NativeXiOS(CommerceSettings.NativeXID, "Castle Secrets", null);
            android = new NativeXAndroid(CommerceSettings.NativeXID, SystemInfo.deviceUniqueIdentifier);
            iOS.actionId = 1;
            android.actionId = 16;
            NativeXCore.initialization(android, iOS);
            isFetchedInterstutial = false;
            // The offer and wall flags start true and nothing in this class changes them, while
            // the interstitial flag starts false.
            isFetchedOffer = true;
            isFetchedOfferWall = true;
        }

        public override void setAutoLoad()
        {
            isAutoLoad = true;
            NativeXCore.fetchAd(NativeXAdPlacement.MAINMENU);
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

        public void fetchInterstutial()
        {
            NativeXCore.fetchAd(NativeXAdPlacement.MAINMENU);
        }

        public void showInterstutial(UnityAction<bool> result)
        {
            NativeXCore.showAd(NativeXAdPlacement.MAINMENU);
        }

        #endregion;

        #region Offer;

        public bool isFetchedOffer { get; private set; }

        public void fetchOffer(int typeOffer)
        {
            NativeXCore.fetchAd(NativeXAdPlacement.LEVELCOMPLETE);
        }

        public void showOffer(OfferData data)
        {
            addMoney = data.addCredites;
            // Marks the next transferred reward as belonging to this offer rather than to the
            // wall.
            isOfferReward = true;
            NativeXCore.showAd(NativeXAdPlacement.LEVELCOMPLETE);
        } 

        #endregion;

        #region Wall;

        /// <summary>
        /// Must be set before any wall reward arrives, because rewardTransffered calls it for every
        /// reward that showOffer has not claimed.
        /// </summary>
        public void setAddCredites(UnityAction<int> addCredites)
        {
            addMoneyWall = addCredites;
        }

        public bool isFetchedOfferWall { get; private set; }
        
        public void fetchOfferWall()
        {
            NativeXCore.fetchAd(NativeXAdPlacement.STOREOPEN);
        }

        public void showOfferWall()
        {
            NativeXCore.showAd(NativeXAdPlacement.STOREOPEN);
        }

        /// <summary>
        /// Only the first reward after showOffer goes to addMoney, and the flag is then cleared.
        /// For rewards of 10 and 5 in one batch, addMoney gets 10 and addMoneyWall gets 5. Each
        /// amount is cast to int.
        /// </summary>
        void rewardTransffered(NativeXRewardData data)
        {
            foreach (NativeXReward obj in data)
            {
                if (isOfferReward)
                {
                    addMoney((int)obj.Amount);
                    isOfferReward = false;
                }
                else
                {
                    addMoneyWall((int)obj.Amount);
                }
            }
        }



        #endregion;

        /// <summary>
        /// Hooks the NativeX events; of these, only initialization and reward transfer have
        /// handlers that do anything.
        /// </summary>
        void OnEnable()
        {
            NativeXHandler.e_didSDKinitialize += didSDKInititialize;
            NativeXHandler.e_didAdLoad += didAdLoad;
            NativeXHandler.e_actionCompleted += actionComplete;
            NativeXHandler.e_actionFailed += actionFailed;
            NativeXHandler.e_userLeavingApplication += userLeavingApplication;
            NativeXHandler.e_rewardTransferred += rewardTransffered;
            NativeXHandler.e_didPerformAction += didPerformAction;
        }
        

        void userLeavingApplication(bool obj)
        {
 
        }

        void actionFailed(string obj)
        {
        }

        void actionComplete(string obj)
        {
        }

        private void didAdLoad(string obj)
        {
           
        }

        private void didFeaturedOfferLoad(bool obj)
        {
   
        }

        private void didSDKInititialize(bool obj)
        {
            // Reports success whatever value the event carries.
            callbackCreate(true);   
        }

        private void didPerformAction(bool action)
        {
           
        }
    }
}
