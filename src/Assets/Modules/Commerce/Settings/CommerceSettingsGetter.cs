/*
 * Turns the commerce settings into a CommerceData for one platform, or returns null when the
 * module is disabled. It copies the update flag, then adds one SettingsCommerceSystem per key of
 * DictCommerceSystem.
 */
using System.Collections.Generic;
using MIVIZA.Common;

namespace MIVIZA.Commerce.Settings
{
    public class CommerceSettingsGetter
    {
        public static ModuleSettings getSettings(PLATFORM platform)
        {
            if (!CommerceSettings.EnableModule)  return null;
            CommerceData data = new CommerceData(platform);
            data.EnableUpdate = CommerceSettings.EnableUpdateModule;
            // DictCommerceSystem builds a new dictionary on every read, so it is rebuilt for this
            // key loop and again for each lookup inside it.
            foreach (COMMERCE_SYSTEM key in CommerceSettings.DictCommerceSystem.Keys)
            {
                SettingsCommerceSystem sysSet = null;
                List<COMMERCE_FUNC> funcs = CommerceSettings.DictCommerceSystem[key];
                sysSet = new SettingsCommerceSystem()
                    {
                        Platform = platform,
                        TypeSystem = (byte)key,
                        FunctionsSystem = funcs
                    };
                data.ListSystems.Add(sysSet);
            }
            return data;
        }
    }
}
