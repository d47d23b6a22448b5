/*
 * Builds a PromoData for the given platform from the promo settings, or returns null when the
 * module is disabled. One SettingsPromoSystem entry is added for each selected promo system, in
 * the order the settings list them.
 */
using UnityEngine;
using MIVIZA.Common;

namespace MIVIZA.Promo
{
	public class PromoSettingsGetter
	{
		public static ModuleSettings getSettings(PLATFORM platform)
		{
			if (!Settings.PromoSettings.EnableModule) {
				return null;
			}
			PromoData resultSettings = new PromoData (platform);
			resultSettings.EnableUpdate = Settings.PromoSettings.EnableUpdateModule;

			foreach (var system in Settings.PromoSettings.PromoSystems) {
				SettingsPromoSystem module = new SettingsPromoSystem () {
					Platform = platform,
					TypeSystem = (int)system
				};
				resultSettings.ListSystems.Add (module);
			}
			return resultSettings;
		}
	}
}
