/*
 * Settings for the promo module: passes MODULES.PROMO, the platform and "PromoSystems" to
 * ModuleSettings, keeps a flag for holding local promo data in memory, and exposes EnableZenvaRo,
 * which returns true.
 */
using UnityEngine;
using MIVIZA.Common;

namespace MIVIZA.Promo
{
    public class PromoData : ModuleSettings
    {
        private bool saveMemory;

        public PromoData(PLATFORM platform) : base(MODULES.PROMO, platform, "PromoSystems")
        {
        }

        private bool getServerData()
        {
            return true;
        }

        public bool SaveLocalPromoInMemory
        {
            get { return saveMemory; }
            set { saveMemory = value; }
        }

        public bool EnableZenvaRo
        {
            get { return true; }
        }
    }
}
