/*
 * Promo settings system that adds nothing to AbstractSettingsSystem.
 */
using UnityEngine;
using MIVIZA.Common;

namespace MIVIZA.Promo
{
    public class SettingsPromoSystem : AbstractSettingsSystem
    {
        public SettingsPromoSystem() : base()
        {
        }
    }
}
