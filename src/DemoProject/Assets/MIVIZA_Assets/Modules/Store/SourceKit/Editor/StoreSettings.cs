/*
 * Holds the store module's editor-side configuration in one ScriptableObject: which store systems
 * are selected and whether each uses network purchases, plus per-provider IDs, OpenIAB timeouts
 * and strategy indices, trial options and a purchase-server URL. A lazily loaded private singleton
 * backs everything, and the static read-only properties near the end expose it to runtime setup
 * code such as StoreSettingsGetter. Instance setters write only when the value changes and then
 * call DirtyEditor. LoadXml and getSaveXml move the same values between the asset and the plain
 * StoreSaveData container.
 */
using UnityEngine;
using System.Collections.Generic;

using MIVIZA.Common;

namespace MIVIZA.Store.Settings
{
	#region StoreSetting class
	/// <summary>
	/// Members used here but not declared, such as listCheckedSystems, listSelectedSystemsID,
	/// pathMainXML, isDebug, IsModule and IsUpdateModule, are inherited from
	/// AbstactModuleEditorSettings.
	/// </summary>
	public class StoreSettings : AbstactModuleEditorSettings
	{
		/// <summary>
		/// Passed to Resources.Load as given, so the asset must sit in a Resources folder under
		/// exactly this name, without extension.
		/// </summary>
		private const string storeSettingsAssetName = "StoreSettings";
		
		private static StoreSettings instance;
		
		/// <summary>
		/// Loaded on first access and cached until RefreshInstance clears it; every static accessor
		/// below goes through here.
		/// </summary>
		private static StoreSettings Instance
		{
			get
			{
				if(instance == null)
				{
					string fullName = storeSettingsAssetName;
					instance = Resources.Load(fullName) as StoreSettings;
					// With no asset found, a fresh in-memory instance with the field defaults is
					// used, so Instance never returns null.
					if (instance == null)
					{
						instance = ScriptableObject.CreateInstance<StoreSettings>();
					}
				}
				return instance;
			}
		}
		
		protected override void Save()
		{
			DirtyEditor();
		}
		
		//================================================
		[SerializeField] private string[] listStoreSystems = MIVIZA.Store.SystemsAdvert.NameSystems;
		/// <summary>
		/// Display names from SystemsAdvert.NameSystems, captured when the object is constructed
		/// and indexed by STORE_SYSTEM value; a serialized asset keeps its own copy.
		/// </summary>
		public override string[] ListSystems
		{
			get { return listStoreSystems; }
		}
		
		/// <summary>
		/// Holds one flag per system added through AddDataSystem. DictStoreSystems reads the flag
		/// at index i as the network-purchase flag of the system at index i of
		/// ListSelectedSystemsID.
		/// </summary>
		[SerializeField] List<bool> listIsStoreSelectedSystems = new List<bool>();
		public List<bool> ListIsStoreSelectedSystems
		{
			get { return listIsStoreSelectedSystems; }
			set
			{
				listIsStoreSelectedSystems = value;
				DirtyEditor();
			}
		}
		
		/// <summary>
		/// No bounds check: i must be below the list count, or the List indexer throws
		/// ArgumentOutOfRangeException.
		/// </summary>
		public bool GetIsStoreProducts(int i)
		{
			return listIsStoreSelectedSystems[i];
		}
		
		public void SetIsStoreProducts(int i, bool value)
		{
			listIsStoreSelectedSystems[i] = value;
			DirtyEditor();
		}
		
		/// <summary>
		/// Runs the base step first, then appends false, so each newly added system starts with
		/// network purchases off and the flag list grows in step with the systems.
		/// </summary>
		public override void AddDataSystem()
		{
			base.AddDataSystem();

			listIsStoreSelectedSystems.Add(false);
		}

		//=================================================
		[SerializeField] bool fortumo_isCommonID;
		public bool Fortumo_IsCommonID { get { return fortumo_isCommonID; } }
		/// <summary>
		/// Every setter from here down follows one pattern: assign and call DirtyEditor only when
		/// the value differs, so setting an unchanged value from an editor field every frame causes
		/// no dirty mark.
		/// </summary>
		public void SetFortumo_IsCommonID(bool value)
		{
			if(fortumo_isCommonID!= value)
			{
				fortumo_isCommonID = value;
				DirtyEditor();
			}
		}
		
		[SerializeField] string fortumo_serviceID = string.Empty;
		public string Fortumo_ServiceID { get { return fortumo_serviceID; } }
		public void SetFortumo_ServiceID(string value)
		{
			if(fortumo_serviceID != value)
			{
				fortumo_serviceID = value;
				DirtyEditor();
			}
		}
		
		[SerializeField] string fortumo_appSecret = string.Empty;
		public string Fortumo_AppSecret { get { return fortumo_appSecret; } }
		public void SetFortumo_AppSecret(string value)
		{
			if(fortumo_appSecret != value)
			{
				fortumo_appSecret = value;
				DirtyEditor();
			}
		}
		
		//=================================================
		[SerializeField] string openIAB_appID = string.Empty;
		public string OpenIAB_AppID { get { return openIAB_appID; } }
		public void SetOpenIAB_ID(string value)
		{
			if(openIAB_appID != value)
			{
				openIAB_appID = value;
				DirtyEditor();
			}
		}
		
		/// <summary>
		/// Display labels for the index kept in openIAB_verifityMode, so valid values are 0 to 2.
		/// </summary>
		[SerializeField] string[] list_verifityMode = new string[]{ "Installer", "Best fit", "Installer then best fit" };
		public string[] ListVerifityMode { get { return list_verifityMode; } }
		
		/// <summary>
		/// Index into ListVerifityMode; defaults to 0, the first label.
		/// </summary>
		[SerializeField] int openIAB_verifityMode;
		public int OpenIAB_VerifityMode { get { return openIAB_verifityMode; } }
		public void SetOpenIAB_VerifityMode(int value)
		{
			if(openIAB_verifityMode != value)
			{
				openIAB_verifityMode = value;
				DirtyEditor();
			}
		}
		
		/// <summary>
		/// Milliseconds; the default 20000 is 20 seconds.
		/// </summary>
		[SerializeField] int openIAB_checkInventoryTimeoutMs = 20000;
		public int OpenIAB_CheckInventoryTimeoutMs { get { return openIAB_checkInventoryTimeoutMs; } }
		public void SetOpenIAB_CheckInventoryTimeoutMs(int value)
		{
			if(openIAB_checkInventoryTimeoutMs != value)
			{
				openIAB_checkInventoryTimeoutMs = value;
				DirtyEditor();
			}
		}
		
		/// <summary>
		/// Milliseconds; the default 10000 is 10 seconds.
		/// </summary>
		[SerializeField] int openIAB_discoveryTimeoutMs = 10000;
		public int OpenIAB_DiscoveryTimeoutMs { get { return openIAB_discoveryTimeoutMs; } }
		public void SetOpenIAB_DiscoveryTimeoutMs(int value)
		{
			if(openIAB_discoveryTimeoutMs != value)
			{
				openIAB_discoveryTimeoutMs = value;
				DirtyEditor();
			}
		}
		
		[SerializeField] bool openIAB_checkInventory;
		public bool OpenIAB_CheckInventory { get { return openIAB_checkInventory; } }
		public void SetOpenIAB_CheckInventory(bool value)
		{
			if(openIAB_checkInventory != value)
			{
				openIAB_checkInventory = value;
				DirtyEditor();
			}
		}
		
		/// <summary>
		/// Display labels for openIAB_storeSearchStrategy, the same three entries as
		/// ListVerifityMode.
		/// </summary>
		[SerializeField] string[] list_storeSearthStrategy = new string[]{ "Installer", "Best fit", "Installer then best fit" };
		public string[] ListStoreSearthStrategy { get { return list_storeSearthStrategy; } }
		
		/// <summary>
		/// Defaults to 2, which selects the third label, "Installer then best fit".
		/// </summary>
		[SerializeField] int openIAB_storeSearchStrategy = 2;
		public int OpenIAB_StoreSearchStrategy { get { return openIAB_storeSearchStrategy; } }
		public void SetOpenIAB_StoreSearchStrategy(int value)
		{
			if(openIAB_storeSearchStrategy != value)
			{
				openIAB_storeSearchStrategy = value;
				DirtyEditor();
			}
		}
		
		[SerializeField] string nativeAmazon_id = string.Empty;
		public string NativeAmazon_ID { get { return nativeAmazon_id; } }
		public void SetNativeAmazon_ID(string value)
		{
			if(nativeAmazon_id != value)
			{
				nativeAmazon_id = value;
				DirtyEditor();
			}
		}
		
		[SerializeField] string soomla_appSecret = string.Empty;
		public string Soomla_AppSecret { get { return soomla_appSecret; } }
		public void SetSoomla_AppSecret(string value)
		{
			if(soomla_appSecret != value)
			{
				soomla_appSecret = value;
				DirtyEditor();
			}
		}
		
		[SerializeField] bool isTrialSystem;
		public bool IsTrialSystem { get { return isTrialSystem; } }
		public void SetIsTrialSystem(bool value)
		{
			if(isTrialSystem != value)
			{
				isTrialSystem = value;
				DirtyEditor();
			}
		}
		
		/// <summary>
		/// Stored as an int and cast to STORE_SYSTEM by the static TrialSystemID property.
		/// </summary>
		[SerializeField] int trialSystem_id;
		public int TrialSystem_ID { get { return trialSystem_id; } }
		public void SetTrialSystem_ID(int value)
		{
			if(trialSystem_id != value)
			{
				trialSystem_id = value;
				DirtyEditor();
			}
		}
		
		/// <summary>
		/// StoreController.FirstInitModule copies this into PlayerPrefs as the starting value of
		/// the trial counter.
		/// </summary>
		[SerializeField] int trialSystem_period;
		public int TrialSystem_Period { get { return trialSystem_period; } }
		public void SetTrialSystem_Period(int value)
		{
			if(trialSystem_period != value)
			{
				trialSystem_period = value;
				DirtyEditor();
			}
		}
		
		[SerializeField] bool isUpdateServerPurchares;
		public bool IsUpdateServerPurchares { get { return isUpdateServerPurchares; } }
		public void SetIsUpdateServerPurchares(bool value)
		{
			if(isUpdateServerPurchares != value)
			{
				isUpdateServerPurchares = value;
				DirtyEditor();
			}
		}
		
		[SerializeField] string urlServerPurchares = string.Empty;
		public string URLServerPurchares { get { return urlServerPurchares; } }
		public void SetURLServerPurchares(string value)
		{
			if(urlServerPurchares != value)
			{
				urlServerPurchares = value;
				DirtyEditor();
			}
		}
		
		//=========================================================
		public static void RefreshInstance()
		{
			// Only drops the cache; the next static access reloads from Resources or creates a new
			// instance.
			instance = null;
		}
		
		/// <summary>
		/// Writes the fields directly rather than through the setters, so no per-field change check
		/// runs. The three lists are assigned by reference, so the settings share them with data
		/// afterwards.
		/// </summary>
		public static void LoadXml(StoreSaveData data)
		{
			Instance.listCheckedSystems = data.listCheckedSystems;
			Instance.listSelectedSystemsID = data.listSelectedSystemsID;
			Instance.listIsStoreSelectedSystems = data.listIsStoreSelectedSystems;
			
			Instance.fortumo_isCommonID = data.fortumo_isCommonID;
			Instance.fortumo_serviceID = data.fortumo_serviceID;
			Instance.fortumo_appSecret = data.fortumo_appSecret;
			
			Instance.openIAB_appID = data.openIAB_appID;
			Instance.openIAB_verifityMode = data.openIAB_verifityMode;
			Instance.openIAB_discoveryTimeoutMs = data.openIAB_discoveryTimeoutMs;
			Instance.openIAB_checkInventoryTimeoutMs = data.openIAB_checkInventoryTimeoutMs;
			Instance.openIAB_checkInventory = data.openIAB_checkInventory;
			Instance.openIAB_storeSearchStrategy = data.openIAB_searchStrategy;
			
			Instance.nativeAmazon_id = data.nativeAmazon_id;
			
			Instance.openIAB_appID = data.openIAB_appID;
			Instance.openIAB_verifityMode = data.openIAB_verifityMode;
			
			Instance.soomla_appSecret = data.soomla_appSecret;
			
			Instance.isTrialSystem = data.isTrialSystem;
			Instance.trialSystem_id = data.trialSystem_id;
			
			Instance.isUpdateServerPurchares = data.isUpdateServerPurchares;
			Instance.urlServerPurchares = data.urlServerPurchares;
			
			// One DirtyEditor call at the end stands in for the calls the bypassed setters would
			// have made.
			DirtyEditor();		
		}

		/// <summary>
		/// Copies the three lists into new List instances, so the returned snapshot shares no list
		/// with the asset. The other fields are ints, bools and strings, copied as values.
		/// </summary>
		public static StoreSaveData getSaveXml()
		{
			List<int> selectIDSys = new List<int>();
			foreach(int id in Instance.ListSelectedSystemsID)
			{
				selectIDSys.Add(id);
			}
			
			List<bool> checkedIsSys = new List<bool>();
			foreach(bool isCheck in Instance.listCheckedSystems)
			{
				checkedIsSys.Add(isCheck);
			}

			List<bool> checkIsPayment = new List<bool>();
			foreach(bool isCheck in Instance.listIsStoreSelectedSystems)
			{
				checkIsPayment.Add(isCheck);
			}

			StoreSaveData save = new StoreSaveData()
			{
				listCheckedSystems = checkedIsSys,
				listSelectedSystemsID = selectIDSys,
				listIsStoreSelectedSystems = checkIsPayment,
				
				fortumo_isCommonID = Instance.fortumo_isCommonID,
				fortumo_serviceID = Instance.fortumo_serviceID,
				fortumo_appSecret = Instance.fortumo_appSecret,
				
				openIAB_appID = Instance.openIAB_appID,
				openIAB_verifityMode = Instance.openIAB_verifityMode,
				openIAB_discoveryTimeoutMs = Instance.openIAB_discoveryTimeoutMs,
				openIAB_checkInventoryTimeoutMs = Instance.openIAB_checkInventoryTimeoutMs,
				openIAB_checkInventory = Instance.openIAB_checkInventory,
				openIAB_searchStrategy = Instance.openIAB_storeSearchStrategy,
				nativeAmazon_id = Instance.nativeAmazon_id,
				
				soomla_appSecret = Instance.soomla_appSecret,
				
				isTrialSystem = Instance.isTrialSystem,
				trialSystem_id = Instance.trialSystem_id,
				
				isUpdateServerPurchares = Instance.isUpdateServerPurchares,
				urlServerPurchares = Instance.urlServerPurchares
			};
			
			return save;			
		}
		
		
		//=========================================================
		public static bool EnableModule { get { return Instance.IsModule; } }
		public static bool IsDebugModule { get { return Instance.isDebug; } }
		
		public static bool EnableUpdateModule { get { return Instance.IsUpdateModule; } }
		/// <summary>
		/// Builds a new dictionary on each get by pairing ListSelectedSystemsID[i] with
		/// ListIsStoreSelectedSystems[i]. The flag list needs at least as many entries as the ID
		/// list, or indexing throws, and a repeated ID makes Dictionary.Add throw
		/// ArgumentException. Example: IDs [2, 4] with flags [true, false] give {(STORE_SYSTEM)2:
		/// true, (STORE_SYSTEM)4: false}.
		/// </summary>
		public static Dictionary<STORE_SYSTEM, bool> DictStoreSystems
		{
			get
			{
				Dictionary<STORE_SYSTEM, bool> d = new Dictionary<STORE_SYSTEM, bool>();
				for(int i = 0; i < Instance.ListSelectedSystemsID.Count; i++)
				{
					d.Add((STORE_SYSTEM)Instance.ListSelectedSystemsID[i], Instance.ListIsStoreSelectedSystems[i]);
				}
				return d;
			}
		}
		/// <summary>
		/// Resource path of the main store XML: the configured pathMainXML, or the built-in
		/// "MIVIZA/store_data" when it equals string.Empty.
		/// </summary>
		public static string StorePathMainXML
		{
			get
			{
				if( Instance.pathMainXML != string.Empty)
				{
					return Instance.pathMainXML;
				}
				else
				{
					return "MIVIZA/store_data";
				}
			}
		}
		
		/// <summary>
		/// Static read-only accessors for runtime setup; each call goes through Instance, so the
		/// first one may load or create the asset.
		/// </summary>
		public static bool EnableTrialSystem { get { return Instance.IsTrialSystem; } }
		public static STORE_SYSTEM TrialSystemID { get { return (STORE_SYSTEM)Instance.TrialSystem_ID; } }
		public static int TrialPeriod { get { return Instance.TrialSystem_Period; } }
		
		public static bool FortumoIsCommonID { get { return Instance.Fortumo_IsCommonID; } }
		public static string FortumoServiceID { get { return Instance.Fortumo_ServiceID; } }
		public static string FortumoAppSecret { get { return Instance.Fortumo_AppSecret; } }
		
		public static string SoomlaAppSecret { get { return Instance.Soomla_AppSecret; } }
		
		public static string OpenIABAppID { get { return Instance.OpenIAB_AppID; } }
		public static int OpenIABVerifityMode { get { return Instance.OpenIAB_VerifityMode; } }
		public static int OpenIABDiscoveryTimeoutMs { get { return Instance.OpenIAB_DiscoveryTimeoutMs; } }
		public static int OpenIABCheckInventoryTimeoutMs { get { return Instance.OpenIAB_CheckInventoryTimeoutMs; } }
		public static int OpenIABSearchStrategy { get { return Instance.OpenIAB_StoreSearchStrategy; } }
		public static bool OpenIABCheckInventory { get { return Instance.OpenIAB_CheckInventory; } }
		
		private static void DirtyEditor()
		{
		}
	}
	#endregion
	
	/// <summary>
	/// Plain container that mirrors the settings fields for LoadXml and getSaveXml. Lists and
	/// strings start non-null, while the timeouts start at 0 rather than the asset's 20000 and
	/// 10000.
	/// </summary>
	public class StoreSaveData
	{
		public List<int> listSelectedSystemsID =  new List<int>();
		public List<bool> listCheckedSystems =  new List<bool>();
		public List<bool> listIsStoreSelectedSystems =  new List<bool>();
		
		public bool fortumo_isCommonID;
		public string fortumo_serviceID = string.Empty;
		public string fortumo_appSecret = string.Empty;
		
		public string openIAB_appID = string.Empty;
		public int openIAB_verifityMode;
		public int openIAB_discoveryTimeoutMs;
		public int openIAB_checkInventoryTimeoutMs;
		public bool openIAB_checkInventory;
		public int openIAB_searchStrategy;
		
		public string nativeAmazon_id = string.Empty;
		public string soomla_appSecret = string.Empty;
		
		public bool isTrialSystem;
		public int trialSystem_id;
		
		public bool isUpdateServerPurchares;
		public string urlServerPurchares = string.Empty;
		
	}
}
