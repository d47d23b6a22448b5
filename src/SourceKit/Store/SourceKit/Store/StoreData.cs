/*
 * Runtime settings types for the store module: StoreData is the per-platform module settings
 * object, created with the name "StoreSystems", and SettingsStoreSystem adds per-system
 * network-purchase and trial flags.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

using MIVIZA.Common;

namespace MIVIZA.Store
{
	public class StoreData : ModuleSettings
	{
		bool isStatisticForBuy;
		List<SettingsStoreSystem> storeSystems;

		public StoreData (PLATFORM platform) : base (MODULES.STORE, platform, "StoreSystems"){}
		
		public bool EnableBuyStatistic {get{return isStatisticForBuy;} set{ isStatisticForBuy = value;}}
		public List<SettingsStoreSystem> StoreSystems {get{return storeSystems;} set{ storeSystems = value;}}
	}
	
	public class SettingsStoreSystem : AbstractSettingsSystem
	{
		public SettingsStoreSystem(){}
		public bool IsNetworkPurchares {get; set;}
		public bool IsTrial {get; set;}
	}
}
