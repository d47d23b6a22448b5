/*
 * Init reports success at once. setAutoLoad only sets the flag and starts no loading.
 */
using UnityEngine;
using UnityEngine.Events;

namespace MIVIZA.Commerce
{
    /// <summary>
    /// Adsorb connector: предложение с наградой; SDK не присылает ни одного предложения, поэтому награды нет
    /// </summary>
    public class AdsorbConnectorSystem : CommerceSystem, IOfferSystem
    {
        public AdsorbConnectorSystem() { }

        public override void Init(UnityAction<bool> callback)
        {
            callback(true);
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
            // Final removes this component from its GameObject.
            Destroy(this);
        }

        #region Offer;

        public bool isFetchedOffer { get; private set; }

        public void fetchOffer(int typeOffer)
        {
            // Each fetch clears the flag, and nothing in this class sets it, so isFetchedOffer
            // stays false.
            isFetchedOffer = false;
        }

        public void showOffer(OfferData data)
        {
            // With no offer loaded, showing only logs and displays nothing.
            if (!isFetchedOffer)
            {
                Debug.Log("Adsorb connector: no offer loaded");
            }
        }

        #endregion;
    }
}
