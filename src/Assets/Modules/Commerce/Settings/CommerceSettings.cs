/*
 * Keeps the commerce module's editor settings in one ScriptableObject, loaded by name from
 * Resources and reached through a lazily created static instance. Advertising systems are stored
 * as parallel lists: index i of the inherited selected-system ID list pairs with index i of each
 * of the four per-function bool lists (interstitial, static, offer, multi-offer). The PubCenter
 * banner values form seven more lists indexed per banner. Instance setters write a field and call
 * DirtyEditor, while static getters read through Instance to build runtime views such as
 * DictCommerceSystem and PubCenterParamsList.
 */
using UnityEngine;
using System.Collections.Generic;
using MIVIZA.Common;
 
namespace MIVIZA.Commerce.Settings {
 	/// <summary>
 	/// Derives from AbstactModuleEditorSettings, which supplies the selected-system ID and checked
 	/// lists, the module flags and the base AddDataSystem used below, none of which are declared in
 	/// this class.
 	/// </summary>
 	public class CommerceSettings : AbstactModuleEditorSettings
	{
		/// <summary>
		/// Name passed to Resources.Load, so the asset must sit under a Resources folder with this
		/// file name to be found.
		/// </summary>
		private const string commerceSettingsAssetName = "CommerceSettings";
		
		/// <summary>
		/// Cached singleton that stays set until RefreshInstance clears it; the next Instance
		/// access after that loads again.
		/// </summary>
		private static CommerceSettings instance;

        #region ConfigSave 

        [SerializeField]
        private int nativex_id = 0;

        [SerializeField]
        private string[] listCommerceSystems = SystemsAdvert.NameSystems;
        [SerializeField]
        private List<bool> listIntersturialSelectedSystems = new List<bool>();
        [SerializeField]
        private List<bool> listStaticSelectedSystems = new List<bool>();
        [SerializeField]
        private List<bool> listOfferSelectedSystems = new List<bool>();
        [SerializeField]
        private List<bool> listMultiOfferSelectedSystems = new List<bool>();

        [SerializeField]
        private string chartboost_id = string.Empty;
        [SerializeField]
        private string chartboost_app = string.Empty;
        [SerializeField]
        private string applovin_id = string.Empty;
        [SerializeField]
        private string sypersonic_id = string.Empty;
        [SerializeField]
        private string adamazon_id = string.Empty;
        [SerializeField]
        private string adsorbConnector_id = string.Empty;
        /// <summary>
        /// Seven parallel PubCenter lists with one entry per banner; AddPubCenterBanner grows them
        /// together, and PubCenterParamsList reads index i of each, sized by this ID list.
        /// </summary>
        [SerializeField]
        private List<string> pubCenter_ListID = new List<string>();
        [SerializeField]
        private List<string> pubCenter_ListUnit = new List<string>();
        [SerializeField]
        private List<float> pubCenter_ListWinHeight = new List<float>();
        [SerializeField]
        private List<float> pubCenter_ListWinWidth = new List<float>();
        [SerializeField]
        private List<bool> pubCenter_ListAutoRefreshAd = new List<bool>();
        [SerializeField]
        private List<int> pubCenter_ListHorizontalAlignment = new List<int>();
        [SerializeField]
        private List<int> pubCenter_ListVerticalAlignment = new List<int>();
        #endregion

        /// <summary>
        /// Loads the CommerceSettings asset on first access and caches it. If none exists, it
        /// creates a fresh in-memory object with field defaults, which is not saved as an asset,
        /// and caches that instead.
        /// </summary>
        private static CommerceSettings Instance
		{
			get
			{
				if ( instance == null )
				{
                    string settingsFileId = commerceSettingsAssetName;
                        instance = Resources.Load(settingsFileId) as CommerceSettings;
                        if (instance == null)
                            instance = ScriptableObject.CreateInstance<CommerceSettings>();
				}
				return instance;
			}
		}

        /// <summary>
        /// Overrides the base save hook and only marks the settings as changed through DirtyEditor.
        /// </summary>
        protected override void Save()
        {
            DirtyEditor();
        }

		public override string[] ListSystems
        {
            get
            {
                return listCommerceSystems;
            }
        }

        /// <summary>
        /// The four list setters replace the whole list and call DirtyEditor without comparing;
        /// changes made in place to the list returned by a getter do not call it.
        /// </summary>
        public List<bool> ListMultiOfferSelectedSystems
        {
            get
            {
                return listMultiOfferSelectedSystems;
            }
            set
            {
                listMultiOfferSelectedSystems = value;
                DirtyEditor();
            }
        }

        public List<bool> ListIntersturialSelectedSystems
        {
            get
            {
                return listIntersturialSelectedSystems;
            }
            set
            {
                listIntersturialSelectedSystems = value;
                DirtyEditor();
            }
        }

        public List<bool> ListStaticSelectedSystems
        {
            get
            {
                return listStaticSelectedSystems;
            }
            set
            {
                listStaticSelectedSystems = value;
                DirtyEditor();
            }
        }

        public List<bool> ListOfferSelectedSystems
        {
            get
            {
                return listOfferSelectedSystems;
            }
            set
            {
                listOfferSelectedSystems = value;
                DirtyEditor();
            }
        }

        #region ADD DATA METHODS
        /// <summary>
        /// Runs the base step, then appends false to each of the four function lists. This keeps
        /// the lists growing together, and a newly added system starts with no function enabled.
        /// </summary>
        public override void AddDataSystem()
        {
            base.AddDataSystem();
            listIntersturialSelectedSystems.Add(false);
            listStaticSelectedSystems.Add(false);
            listOfferSelectedSystems.Add(false);
            listMultiOfferSelectedSystems.Add(false);
        }
        #endregion

        /// <summary>
        /// Index must be below the list count or the List indexer throws
        /// ArgumentOutOfRangeException; the same holds for every Get/Set Functional pair below.
        /// </summary>
        public bool GetInterstutialFunctional(int i)
        {
            return listIntersturialSelectedSystems[i];
        }

        /// <summary>
        /// Writes the flag and calls DirtyEditor even when the value is unchanged, unlike the ID
        /// setters further down, which compare first.
        /// </summary>
        public void SetInterstutialFunctional(int i, bool value)
        {
            listIntersturialSelectedSystems[i] = value;
            DirtyEditor();
        }

        public bool GetStaticFunctional(int i)
        {
            return listStaticSelectedSystems[i];
        }

        public void SetStaticFunctional(int i, bool value)
        {
            listStaticSelectedSystems[i] = value;
            DirtyEditor();
        }

        public bool GetOfferFunctional(int i)
        {
            return listOfferSelectedSystems[i];
        }

        public void SetOfferFunctional(int i, bool value)
        {
            listOfferSelectedSystems[i] = value;
            DirtyEditor();
        }

        public bool GetMultiOfferFunctional(int i)
        {
            return listMultiOfferSelectedSystems[i];
        }

        public void SetMultiOfferFunctional(int i, bool value)
        {
            listMultiOfferSelectedSystems[i] = value;
            DirtyEditor();
        }

        /// <summary>
        /// Appends one banner to every PubCenter list in the same call, keeping the seven lists the
        /// same length. The defaults are ID test_ad, unit 0, size 480 by 80, auto refresh off,
        /// vertical 0 and horizontal 1.
        /// </summary>
        public void AddPubCenterBanner()
        {
            pubCenter_ListID.Add("test_ad");
            pubCenter_ListUnit.Add("0");
            pubCenter_ListWinWidth.Add(480);
            pubCenter_ListWinHeight.Add(80);
            pubCenter_ListAutoRefreshAd.Add(false);
            pubCenter_ListVerticalAlignment.Add(0);
            pubCenter_ListHorizontalAlignment.Add(1) ;
        }

        #region SET AND GET PARAMS
        /// <summary>
        /// Value setters call DirtyEditor only when the new value differs; strings compare by
        /// content, so setting the same text again does nothing.
        /// </summary>
        public string Chartboost_ID
		{
			get { return this.chartboost_id; }
			set
			{
                if (chartboost_id != value)
                {
                    chartboost_id = value;
                    DirtyEditor();
                }
			}
		}
		
		public string Chartboost_App
		{
			get { return this.chartboost_app; }
			set
			{
                if (chartboost_app != value)
                {
                    chartboost_app = value;
                    DirtyEditor();
                }
			}
		}
		
        public string AppLovin_ID
		{
			get { return this.applovin_id; }
			set
			{
				if (applovin_id != value)
				{
                    applovin_id = value;
                    DirtyEditor();
                }
			}
		}

        public int NativeX_ID
        {
            get { return this.nativex_id; }
            set
            {
                if (nativex_id != value)
                {
                    nativex_id = value;
                    DirtyEditor();
                }
            }
        }

        public string SyperSonic_ID
        {
            get { return this.sypersonic_id; }
            set
            {
                if (sypersonic_id != value)
                {
                    sypersonic_id = value;
                    DirtyEditor();
                }
            }
        }

        public string AdAmazon_ID
        {
            get { return this.adamazon_id; }
            set
            {
                if (adamazon_id != value)
                {
                    adamazon_id = value;
                    DirtyEditor();
                }
            }
        }

        public string AdsorbConnector_ID
        {
            get { return this.adsorbConnector_id; }
            set
            {
                if (adsorbConnector_id != value)
                {
                    adsorbConnector_id = value;
                    DirtyEditor();
                }
            }
        }

        /// <summary>
        /// Compares list references, not contents. Assigning a different list with equal items
        /// still calls DirtyEditor, and assigning the same list object does not.
        /// </summary>
        public List<string> PubCenter_ListID
        {
            get { return this.pubCenter_ListID; }
            set
            {
                if (pubCenter_ListID != value)
                {
                    pubCenter_ListID = value;
                    DirtyEditor();
                }
            }
        }

        public string GetPubCenter_ID(int i)
        {
            return pubCenter_ListID[i];
        }

        /// <summary>
        /// Replaces the entry at index i and marks the settings dirty only on a change; i must be
        /// below the list count or the indexer throws.
        /// </summary>
        public void SetPubCenter_ID(int i, string value)
        {
            if (pubCenter_ListID[i] != value)
            {
                pubCenter_ListID[i] = value;
                DirtyEditor();
            }
        }

        public List<string> PubCenter_ListUnit
        {
            get { return this.pubCenter_ListUnit; }
            set
            {
                if (pubCenter_ListUnit != value)
                {
                    pubCenter_ListUnit = value;
                    DirtyEditor();
                }
            }
        }

        public string GetPubCenter_Unit(int i)
        {
            return pubCenter_ListUnit[i];
        }

        public void SetPubCenter_Unit(int i, string value)
        {
            if (pubCenter_ListUnit[i] != value)
            {
                pubCenter_ListUnit[i] = value;
                DirtyEditor();
            }
        }

        public List<float> PubCenter_ListWinHeight
        {
            get { return this.pubCenter_ListWinHeight; }
            set
            {
                if (pubCenter_ListWinHeight != value)
                {
                    pubCenter_ListWinHeight = value;
                    DirtyEditor();
                }
            }
        }

        public float GetPubCenter_WinHeight(int i)
        {
            return this.pubCenter_ListWinHeight[i];
        }

        /// <summary>
        /// The float comparison is exact, so 80 and 80.0001 count as different, and NaN always
        /// counts as a change because NaN never equals itself.
        /// </summary>
        public void SetPubCenter_WinHeight(int i, float value)
        {
            if (pubCenter_ListWinHeight[i] != value)
            {
                pubCenter_ListWinHeight[i] = value;
                DirtyEditor();
            }
        }

        public List<float> PubCenter_ListWinWidth
        {
            get { return this.pubCenter_ListWinWidth; }
            set
            {
                if (pubCenter_ListWinWidth != value)
                {
                    pubCenter_ListWinWidth = value;
                    DirtyEditor();
                }
            }
        }

        public float GetPubCenter_WinWidth(int i)
        {
            return this.pubCenter_ListWinWidth[i];
        }

        public void SetPubCenter_WinWidth(int i, float value)
        {
            if (pubCenter_ListWinWidth[i] != value)
            {
                pubCenter_ListWinWidth[i] = value;
                DirtyEditor();
            }
        }

        public List<bool> PubCenter_ListAutoRefreshAd
        {
            get { return this.pubCenter_ListAutoRefreshAd; }
            set
            {
                if (pubCenter_ListAutoRefreshAd != value)
                {
                    pubCenter_ListAutoRefreshAd = value;
                    DirtyEditor();
                }
            }
        }

        public bool GetPubCenter_AutoRefreshAd(int i)
        {
            return this.pubCenter_ListAutoRefreshAd[i];
        }

        public void SetPubCenter_AutoRefreshAd(int i, bool value)
        {
            if (pubCenter_ListAutoRefreshAd[i] != value)
            {
                pubCenter_ListAutoRefreshAd[i] = value;
                DirtyEditor();
            }
        }

        public List<int> PubCenter_ListHorizontalAlignment
        {
            get { return this.pubCenter_ListHorizontalAlignment; }
            set
            {
                if (pubCenter_ListHorizontalAlignment != value)
                {
                    pubCenter_ListHorizontalAlignment = value;
                    DirtyEditor();
                }
            }
        }

        public int GetPubCenter_HorizontalAlignment(int i)
        {
            return this.pubCenter_ListHorizontalAlignment[i];
        }

        public void SetPubCenter_HorizontalAlignment(int i, int value)
        {
            if (pubCenter_ListHorizontalAlignment[i] != value)
            {
                pubCenter_ListHorizontalAlignment[i] = value;
                DirtyEditor();
            }
        }

        public List<int> PubCenter_ListVerticalAlignment
        {
            get { return this.pubCenter_ListVerticalAlignment; }
            set
            {
                if (pubCenter_ListVerticalAlignment != value)
                {
                    pubCenter_ListVerticalAlignment = value;
                    DirtyEditor();
                }
            }
        }

        public int GetPubCenter_VerticalAlignment(int i)
        {
            return this.pubCenter_ListVerticalAlignment[i];
        }

        public void SetPubCenter_VerticalAlignment(int i, int value)
        {
            if (pubCenter_ListVerticalAlignment[i] != value)
            {
                pubCenter_ListVerticalAlignment[i] = value;
                DirtyEditor();
            }
        }

        #endregion

        /// <summary>
        /// Drops the cached instance, so the next Instance access calls Resources.Load again and
        /// picks up the stored asset.
        /// </summary>
        public static void RefreshInstance()
        {
            instance = null;
        }

        #region SAVE/LOAD
        /// <summary>
        /// Copies values from the save data into the singleton by reference, so the lists become
        /// the same objects held by data and later changes on either side show in both. Only the
        /// system lists, the four function lists and the Chartboost, AppLovin, SyperSonic, AdAmazon
        /// and NativeX values are taken; PubCenter and AdsorbConnector values keep their current
        /// state.
        /// </summary>
        public static void LoadXml(CommerceSaveData data)
        {
            Instance.listCheckedSystems = data.listCheckedSystems;
            Instance.listSelectedSystemsID = data.listSelectedSystemsID;

            Instance.listIntersturialSelectedSystems = data.listIntersturialSelectedSystems;
            Instance.listStaticSelectedSystems = data.listStaticSelectedSystems;
            Instance.listOfferSelectedSystems = data.listOfferSelectedSystems;
            Instance.listMultiOfferSelectedSystems = data.listMultiOfferSelectedSystems;

            Instance.adamazon_id = data.adamazon_id;
            Instance.applovin_id = data.applovin_id;
            Instance.chartboost_app = data.chartboost_app;
            Instance.chartboost_id = data.chartboost_id;
            Instance.sypersonic_id = data.sypersonic_id;
            Instance.nativex_id = data.nativex_id;

            // The fields above are set directly, bypassing the property setters, so this single
            // DirtyEditor call covers all of them.
            DirtyEditor();
        }

        /// <summary>
        /// Builds new lists and copies each element into them, so the returned object shares no
        /// list with the settings and can be changed freely. It carries the same subset of values
        /// that LoadXml reads back.
        /// </summary>
        public static CommerceSaveData getSaveXml()
        {
            List<int> listIDSys = new List<int>();
            foreach (int i in Instance.ListSelectedSystemsID)
                listIDSys.Add(i);

            List<bool> listCheckSys = new List<bool>(); 
            foreach (bool i in Instance.listCheckedSystems)
                listCheckSys.Add(i);
            
            List<bool> listStaticSys = new List<bool>();
            foreach (bool i in Instance.listStaticSelectedSystems)
                listStaticSys.Add(i);

            List<bool> listInterSys= new List<bool>();
            foreach (bool i in Instance.listIntersturialSelectedSystems)
                listInterSys.Add(i);

            List<bool> listMultiOfferSys = new List<bool>();
            foreach (bool i in Instance.listMultiOfferSelectedSystems)
                listMultiOfferSys.Add(i);

            List<bool> listOfferSys = new List<bool>();
            foreach (bool i in Instance.listOfferSelectedSystems)
                listOfferSys.Add(i);

            CommerceSaveData saveData = new CommerceSaveData()
            {
                listCheckedSystems = listCheckSys,
                listSelectedSystemsID = listIDSys,
                listIntersturialSelectedSystems = listInterSys,
                listStaticSelectedSystems = listStaticSys,
                listOfferSelectedSystems = listOfferSys,
                listMultiOfferSelectedSystems = listMultiOfferSys,
                adamazon_id =  Instance.adamazon_id,
                applovin_id =  Instance.applovin_id,
                chartboost_app =  Instance.chartboost_app,
                chartboost_id =  Instance.chartboost_id,
                sypersonic_id =  Instance.sypersonic_id,
                nativex_id = Instance.nativex_id
            };
            return saveData;
        }
        #endregion

        #region GET PARAMS METHODS
        /// <summary>
        /// Static read-only views over Instance; each access goes through the lazy loader, so the
        /// first one may trigger Resources.Load.
        /// </summary>
        public static bool EnableModule
        {
            get { return Instance.IsModule; }
        }

        public static bool IsDebugModule
        {
            get { return Instance.isDebug; }
        }


        public static bool EnableUpdateModule
        {
            get { return Instance.IsUpdateModule; }
        }

        /// <summary>
        /// Builds a new dictionary on every read, keyed by each selected system ID cast to byte and
        /// then to COMMERCE_SYSTEM. The byte cast keeps only the low 8 bits, so 257 becomes 1, and
        /// Dictionary.Add throws ArgumentException if two IDs give the same key. Example: IDs [3,
        /// 5] with interstitial [true, false] and static [false, true] give 3 mapped to
        /// [INTERSTUTIAL] and 5 mapped to [STATIC].
        /// </summary>
        public static Dictionary<COMMERCE_SYSTEM, List<COMMERCE_FUNC>> DictCommerceSystem
        {
            get
            {
                Dictionary<COMMERCE_SYSTEM, List<COMMERCE_FUNC>> dict = new Dictionary<COMMERCE_SYSTEM, List<COMMERCE_FUNC>>();
                for (int i = 0; i <  Instance.ListSelectedSystemsID.Count; i++)
                {
                    dict.Add((COMMERCE_SYSTEM)((byte)Instance.ListSelectedSystemsID[i]), GetFunc(i));
                }
                return dict;
            }
        }

        /// <summary>
        /// Collects the functions enabled for system index i in a fixed order: interstitial,
        /// static, offer, multi-offer. It returns an empty list when none is set, and each of the
        /// four lists needs an entry at i or the indexer throws.
        /// </summary>
        private static List<COMMERCE_FUNC> GetFunc(int i)
        {
            List<COMMERCE_FUNC> listFunc = new List<COMMERCE_FUNC>();

            if(Instance.ListIntersturialSelectedSystems[i])
                listFunc.Add(COMMERCE_FUNC.INTERSTUTIAL);

            if (Instance.ListStaticSelectedSystems[i])
                listFunc.Add(COMMERCE_FUNC.STATIC);

            if (Instance.ListOfferSelectedSystems[i])
                listFunc.Add(COMMERCE_FUNC.OFFER);

            if (Instance.ListMultiOfferSelectedSystems[i])
                listFunc.Add(COMMERCE_FUNC.MULTIOFFER);

            return listFunc;
        }
		
		public static string ChartboostID
		{
			get { return Instance.Chartboost_ID; }
		}
		
		public static string ChartboostApp
		{
			get { return Instance.Chartboost_App; }
		}
		
		public static string AppLovinID
		{
			get { return Instance.AppLovin_ID; }
		}

        public static int NativeXID
        {
            get { return Instance.NativeX_ID; }
        }

        public static string SuperSonicID
        {
            get { return Instance.SyperSonic_ID; }
        }

        public static string AdAmazonID
        {
            get { return Instance.AdAmazon_ID; }
        }

        /// <summary>
        /// Creates one AdWindowsData per banner from index i of all seven PubCenter lists. The
        /// count comes from the ID list, so a shorter list among the other six makes the indexer
        /// throw ArgumentOutOfRangeException.
        /// </summary>
        public static List<AdWindowsData> PubCenterParamsList
        {
            get {
                List<AdWindowsData> foo = new List<AdWindowsData>();
                for (int i = 0; i < Instance.PubCenter_ListID.Count; i++)
                    foo.Add(new AdWindowsData() { AppId = Instance.PubCenter_ListID[i], AutoRefreshAd = Instance.PubCenter_ListAutoRefreshAd[i], UnitId = Instance.PubCenter_ListUnit[i], WinHeight = Instance.PubCenter_ListWinHeight[i], WinWidth = Instance.PubCenter_ListWinWidth[i], HorizontalAlignment = Instance.PubCenter_ListHorizontalAlignment[i], VerticalAlignment = Instance.PubCenter_ListVerticalAlignment[i]  });
                return foo;
            }
        }
        #endregion

        /// <summary>
        /// Called after a change by every setter, by Save and by LoadXml.
        /// </summary>
        private static void DirtyEditor()
        {
        }
    }
}
