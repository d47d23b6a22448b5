/*
 * Turns the editor store settings into a runtime StoreData for one platform, or returns null when
 * the module is disabled. Each selected store system becomes a SettingsStoreSystem carrying its
 * network-purchase flag, and the system whose ID equals the configured trial system is marked as
 * trial.
 */
using UnityEngine;

using MIVIZA.Common;

namespace MIVIZA.Store.Settings
{
	public class StoreSettingsGetter
	{
		public static ModuleSettings getSettings (PLATFORM platform)
		{
			if( !StoreSettings.EnableModule) return null;

			StoreData data = new StoreData(platform);
			data.EnableUpdate = StoreSettings.EnableUpdateModule;
			
			STORE_SYSTEM trialSys = STORE_SYSTEM.NONE;
			if(StoreSettings.EnableTrialSystem) trialSys = StoreSettings.TrialSystemID;

			foreach(STORE_SYSTEM keySys in StoreSettings.DictStoreSystems.Keys)
			{
				bool isTrial = (keySys == trialSys) ? true:false;
				SettingsStoreSystem storeSys = new SettingsStoreSystem()
				{
					Platform = platform,
					TypeSystem = (byte)keySys,
					IsTrial = isTrial,
					IsNetworkPurchares = StoreSettings.DictStoreSystems[keySys],
				};
				
				data.ListSystems.Add(storeSys);
			}
			
			return data;
		}
	}

}
