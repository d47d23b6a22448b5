/*
 * Base for promo systems. It narrows the generic storage and settings from AbstractSystem to
 * PromoStorage and SettingsPromoSystem with as casts, so assigning any other type leaves the field
 * null. Storage is write-only.
 */
using UnityEngine;
using MIVIZA.Common;
using MIVIZA.Promo.Settings;
namespace MIVIZA.Promo
{
    public abstract class PromoSystem : AbstractSystem
    {
        protected PromoStorage storage;

        public override AbstractStorage Storage
        {
            set
            {
                storage = value as PromoStorage;
            }
        }

        protected SettingsPromoSystem settingsSys;
        public override AbstractSettingsSystem SettingsSys
        {
            get
            {
                return settingsSys;
            }
            set
            {
                settingsSys = value as SettingsPromoSystem;
            }
        }
    }
}
