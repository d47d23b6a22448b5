/*
 * Stubs the Amazon commerce system: Init reports success at once, and the interstitial and static
 * ad slots are never fetched, so every show request answers false.
 */
using UnityEngine.Events;

namespace MIVIZA.Commerce
{
    /// <summary>
    /// Реклама Amazon: в этой сборке нет её SDK, поэтому баннер никогда не загружается
    /// </summary>
    public class AmazonNativeAdSystem : CommerceSystem, IInterstutialSystem, IStaticSystem
    {
        public AmazonNativeAdSystem() { }

        public override void Init(UnityAction<bool> callback)
        {
            callback(true);
        }

        /// <summary>
        /// Only sets the inherited flag; nothing here loads an ad.
        /// </summary>
        public override void setAutoLoad()
        {
            isAutoLoad = true;
        }

        public override bool isLoadCurrent()
        {
            // Returns the inherited isLoad flag as it stands; no code in this class sets it.
            return isLoad;
        }

        public override void Final()
        {
            Destroy(this);
        }

        #region Interstutial;

        public bool isFetchedInterstutial { get; private set; }

        public void fetchInterstutial()
        {
            isFetchedInterstutial = false;
        }

        /// <summary>
        /// Passes on the fetched flag, which fetchInterstutial always leaves false; a null callback
        /// is skipped and nothing is shown.
        /// </summary>
        public void showInterstutial(UnityAction<bool> result)
        {
            if (result != null)
            {
                result(isFetchedInterstutial);
            }
        }

        #endregion;

        #region Static;

        public bool IsFetchedStatic { get; private set; }

        public void fetchStatic()
        {
            IsFetchedStatic = false;
        }

        public void showStatic(UnityAction<bool> result)
        {
            if (result != null)
            {
                result(IsFetchedStatic);
            }
        }

        public void hideStatic()
        {
        }

        #endregion;
    }
}
