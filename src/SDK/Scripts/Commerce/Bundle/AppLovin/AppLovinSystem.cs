/*
 * Wraps the AppLovin interstitial calls as a commerce system. Init reports success at once, and
 * setAutoLoad starts a preload. Showing checks the SDK for a preloaded ad each time it is called.
 */
using UnityEngine;
using UnityEngine.Events;

namespace MIVIZA.Commerce
{
    public class AppLovinSystem : CommerceSystem, IInterstutialSystem
    {
        public AppLovinSystem() { }

        public override void Init(UnityAction<bool> callback)
        {
            callback(true);
        }

        public override void setAutoLoad()
        {
            isAutoLoad = true;
            fetchInterstutial();
        }

        public override bool isLoadCurrent()
        {
            return isLoad;
        }

        public override void Final()
        {
            Destroy(this);
        }

        #region Interstutial;

        public bool isFetchedInterstutial
        {
            // Asks the SDK on every read; nothing is cached here.
            get { return AppLovin.HasPreloadedInterstitial(); }
        }

        public void fetchInterstutial()
        {
            AppLovin.PreloadInterstitial();
        }

        public void showInterstutial(UnityAction<bool> result)
        {
            bool shown = isFetchedInterstutial;
            if (shown)
            {
                AppLovin.ShowInterstitial();
            }
            else
            {
                Debug.Log("AppLovin: interstutial is not loaded");
                // A miss starts a new preload, so a later call can find an ad.
                fetchInterstutial();
            }

            if (result != null)
            {
                // The callback runs right after the show request. It tells whether an ad was
                // ready, not whether it was watched.
                result(shown);
            }
        }

        #endregion;
    }
}
