/*
 * Maps each MODULES value to a controller component, a display name and platform settings, through
 * three parallel switches over PROMO, COMMERCE, STORE and SOCIAL. getModule creates an empty
 * GameObject, attaches the matching controller and returns it as IModule. getNameModule and
 * getModuleSettings resolve the name and the settings for the same four values. Supporting a new
 * module means adding a case to all three switches.
 */
using UnityEngine;
using MIVIZA.Promo;
using MIVIZA.Promo.Settings;
using MIVIZA.SocialNetwork.Settings;
using MIVIZA.Store.Settings;
using MIVIZA.Commerce.Settings;
using System.Runtime.CompilerServices;

namespace MIVIZA.Common
{
	public static class ModuleUtility
	{
        public static IModule getModule(MODULES module)
        {
            // The GameObject is created before the switch, so an unhandled value still leaves an
            // empty object in the scene and the method returns null.
            GameObject gameObject = new GameObject();
           IModule mod = null;
            switch (module)
            {
                case MODULES.PROMO:
                    mod = gameObject.AddComponent<PromoController>();
                    break;
				case MODULES.COMMERCE:
                    mod = gameObject.AddComponent<Commerce.CommerceController>();
                    break;
                case MODULES.STORE:
                    mod = gameObject.AddComponent<Store.StoreController>();
                    break;
				case MODULES.SOCIAL:
                    mod = gameObject.AddComponent<SocialNetworkController>();
                    break;
                default:
                    // Unhandled values only log an error; callers receive null.
                    Debug.LogError("Unicoum Module " + module);
                    break;
            }
            return mod;
        }

        public static string getNameModule(MODULES module)
        {
            switch (module)
            {
                case MODULES.PROMO:
                    return "PromoModule";
                case MODULES.COMMERCE:
                    return "CommerceModule";
                case MODULES.STORE:
                    return "StoreModule";
                case MODULES.SOCIAL:
                    return "SocialNetworkModule";
                default:
                    Debug.LogError("Unicoum Module " + module);
                    // Unhandled values log the same error and return null, so callers must check
                    // the name before using it.
                    return null;
            }
        }

		/// <summary>
		/// Return module specific settings
		/// </summary>
		/// <param name="module">Module for which settings required</param>
		/// <param name="platform">Platform on which it will be deployed</param>
		public static ModuleSettings getModuleSettings(MODULES module, PLATFORM platform)
		{
			switch (module) {
			case MODULES.PROMO:
				return PromoSettingsGetter.getSettings (platform);
			case MODULES.COMMERCE:
				return CommerceSettingsGetter.getSettings (platform);

            case MODULES.STORE:
				return StoreSettingsGetter.getSettings (platform);

			case MODULES.SOCIAL:
				return SocialNetworkSettingsGetter.getSettings (platform);

			// Unlike the other two methods, this returns null without logging anything.
			default:
				return null;
			}
		}
	}
}
