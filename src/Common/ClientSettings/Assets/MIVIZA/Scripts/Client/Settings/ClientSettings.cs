/*
 * Keeps the client module's settings in one ScriptableObject that is loaded lazily from Resources
 * and reached through a private static Instance, so the static members at the bottom read the same
 * state that the instance members edit. Actions are stored as two parallel lists, one holding the
 * chosen action value and one holding the scene ID. AddAction grows both lists together, and
 * ActionsDictonary later groups them by scene. Client managers and the complex commerce system
 * lists follow the same add, get and set pattern with integer IDs, which the static getters cast
 * to enums. Every mutator ends in DirtyEditor, and getSaveXml and LoadXml move the action data out
 * to and back from a ClientSaveData.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using MIVIZA.Commerce;

namespace MIVIZA.Client.Settings
{
	public class ClientSettings : ScriptableObject
	{
		#region Constant

		/// <summary>
		/// Instance passes this name to Resources.Load, so the saved settings are found only if an
		/// asset with exactly this name sits in a Resources folder.
		/// </summary>
		private const string clientSettingsAssetName = "СlientSettings";
		private const string settingsPath = "MIVIZA/Resources";
		private const string settingsAssetExtension = ".asset";

		#endregion

		#region Private variables

		/// <summary>
		/// Instance fills this cache and RefreshInstance clears it; every static accessor reads
		/// settings through it.
		/// </summary>
		private static ClientSettings instance;
		[SerializeField]
		private bool isCommerceJBSyncStat = false;
		[SerializeField]
		private bool isCommerceJBSyncInt = false;
		[SerializeField]
		private int selectedSampleCommerceJBComponentIndex = 0;
		[SerializeField]
		private int selectedSampleCommerceJBSyncSystemIndex = 0;
		[SerializeField]
		private bool showActions = true;
		[SerializeField]
		private string[] listActions = ClientsAdvert.NameActions;
		[SerializeField]
		private List<int> listSelectedActions = new List<int>();
		[SerializeField]
		private List<int> listActionsSceneID = new List<int>();
		[SerializeField]
		private bool showClientManagers = true;
		[SerializeField]
		private string[] listAllClientManagers = ClientsAdvert.NameManagers;
		[SerializeField]
		private List<bool> listClientManagerOptions = new List<bool>();
		[SerializeField]
		private List<int> listClientManager = new List<int>();
		[SerializeField]
		private bool isPromoJBSyncStat = true;
		[SerializeField]
		private bool isPromoJBSyncInt = true;
		[SerializeField]
		private bool isJBSampleUpdate = true;
		/// <summary>
		/// Unity does not serialize this field because it has no SerializeField attribute. Its
		/// order None, Interstutial, Static matches index 0, 1 and 2 in
		/// SetSampleCommerceJBComponent.
		/// </summary>
		private string[] listCommerceComponent = new string[] { "None", "Interstutial", "Static" };
		private string[] listCommerceSystems = SystemsAdvert.NameSystems;
		[SerializeField]
		private bool isJBComplexUpdate = true;
		[SerializeField]
		private List<int> listMelnoniaComplexStatCommerceSys = new List<int>();
		[SerializeField]
		private List<int> listMelnoniaComplexIntCommerceSys = new List<int>();

		#endregion

		/// <summary>
		/// Loads the asset on first use. If no asset with that name exists, it falls back to a
		/// fresh in-memory instance with default values, and this code never writes that instance
		/// to disk.
		/// </summary>
		private static ClientSettings Instance
		{
			get
			{
				if (instance == null)
				{
					string resorucePath = clientSettingsAssetName;
                    instance = Resources.Load(resorucePath) as ClientSettings;

					if (instance == null)
					{
						instance = CreateInstance<ClientSettings>();
					}
				}
				return instance;
			}
		}

		public bool ShowActions
		{
			get { return showActions; }
			set
			{
				if (showActions != value)
				{
					showActions = value;
					DirtyEditor();
				}
			}
		}

		public string[] ListActions
		{
			get { return listActions; }
		}

		public List<int> ListSelectedActions
		{
			get { return listSelectedActions; }
			set
			{
				listSelectedActions = value;
				DirtyEditor();
			}
		}

		public List<int> ListActionsSceneID
		{
			get { return listActionsSceneID; }
			set
			{
				listActionsSceneID = value;
				DirtyEditor();
			}
		}

		public void AddAction()
		{
			// The new scene ID equals the old count, so with two entries the third gets scene ID
			// 2; action 0 is appended at the same time to keep both lists the same length.
			listActionsSceneID.Add( listActionsSceneID.Count );
			listSelectedActions.Add( 0 );
            DirtyEditor();
		}

		public int GetAction(int i)
		{
            return listSelectedActions[i];
		}

		public void SetAction(int i, int index)
		{
			// The comparison means DirtyEditor runs only on a real change. i must be a valid
			// index, or the list throws ArgumentOutOfRangeException.
			if (listSelectedActions[i] != index)
			{
                listSelectedActions[i] = index;
				DirtyEditor();
			}
        }

        public void SetActionSceneID( int i, int value)
        {
            if(listActionsSceneID[i] != value )
            {
                listActionsSceneID[i] = value;
                DirtyEditor();
            }
        }

        public int GetActionSceneID(int i)
        {
            return listActionsSceneID[i];
        }
 
		public bool ShowClientManagers
		{
			get { return showClientManagers; }
			set
			{
				if (showClientManagers != value)
				{
					showClientManagers = value;
					DirtyEditor();
				}
			}
		}

		public string[] ListAllClientManagers
		{
			get { return listAllClientManagers; }
		}

		public List<bool> ListClientManagerOptions
		{
			get { return listClientManagerOptions; }
			set
			{
				listClientManagerOptions = value;
				DirtyEditor();
			}
		}

		public List<int> ListClientManager
		{
			get { return listClientManager; }
			set
			{
				listClientManager = value;
				DirtyEditor();
			}
		}

		public void AddClientManager()
		{
			// Appends manager ID 0 and option false together, so index i addresses the same
			// manager in both lists.
			listClientManager.Add( 0 );
			listClientManagerOptions.Add( false );
			DirtyEditor();
		}

		public int GetClientManager(int i)
		{
			return listClientManager[i];
		}

		/// <summary>
		/// Unlike SetAction, this writes the value and calls DirtyEditor even when nothing changed.
		/// </summary>
		public void SetClientManager(int i, int ID)
		{
			listClientManager[i] = ID;
			DirtyEditor();
		}

		public bool GetClientManagerOptions(int i)
		{
			return listClientManagerOptions[i];
		}

		public void SetClientManagerOptions(int i, bool val)
		{
			listClientManagerOptions[i] = val;
			DirtyEditor();
		}

		public bool IsPromoJBSyncStat
		{
			get { return isPromoJBSyncStat; }
		}

		public void SetIsPromoJBSyncStat(bool value)
		{
			if (isPromoJBSyncStat != value)
			{
				isPromoJBSyncStat = value;
                DirtyEditor();
			}
		}

		public bool IsPromoJBSyncInt
		{
			get { return isPromoJBSyncInt; }
		}

		public void SetIsPromoJBSyncInt(bool value)
		{
			if (isPromoJBSyncInt != value)
			{
				isPromoJBSyncInt = value;
                DirtyEditor();
			}
		}

		public bool IsCommerceJBSyncStat
		{
			get { return isCommerceJBSyncStat; }
		}

		public void SetIsCommerceJBSyncStat(bool value)
		{
			if (isCommerceJBSyncStat != value)
			{
				isCommerceJBSyncStat = value;
                DirtyEditor();
			}
		}

		public bool IsCommerceJBSyncInt
		{
			get { return isCommerceJBSyncInt; }
		}

		public void SetIsCommerceJBSyncInt(bool value)
		{
			if (isCommerceJBSyncInt != value)
			{
				isCommerceJBSyncInt = value;
                DirtyEditor();
            }
		}

		public bool IsJBSampleUpdate
		{
			get { return isJBSampleUpdate; }
		}

		public void SetIsJBSampleUpdate(bool value)
		{
			if (isJBSampleUpdate != value)
			{
				isJBSampleUpdate = value; DirtyEditor();
			}
		}

		public int SelectedSampleCommerceJBComponentIndex
		{
			get { return selectedSampleCommerceJBComponentIndex; }
		}

		public string[] ListCommerceComponent
		{
			get { return listCommerceComponent; }
		}

		/// <summary>
		/// Chooses which JB sync flag is on from the component index: 1 turns on only the int flag,
		/// 2 only the stat flag, and any other value, including 0, turns both off. The flags are
		/// written directly instead of through their setters, so DirtyEditor runs just once, at the
		/// end.
		/// </summary>
		public void SetSampleCommerceJBComponent(int index)
		{
			if (selectedSampleCommerceJBComponentIndex != index)
			{
				selectedSampleCommerceJBComponentIndex = index;
				if (index == 1)
				{
					isCommerceJBSyncInt = true;
					isCommerceJBSyncStat = false;
				}
				else if (index == 2)
				{
					isCommerceJBSyncInt = false;
					isCommerceJBSyncStat = true;
				}
				else
				{
					isCommerceJBSyncInt = false;
					isCommerceJBSyncStat = false;
				}
				DirtyEditor();
			}
		}

		public int SelectedSampleCommerceJBSyncSystemIndex
		{
			get { return selectedSampleCommerceJBSyncSystemIndex; }
		}

		public string[] ListCommerceSystems
		{
			get { return listCommerceSystems; }
		}

		public void SetSampleCommerceJBSyncSystem(int index)
		{
			if (selectedSampleCommerceJBSyncSystemIndex != index)
			{
				selectedSampleCommerceJBSyncSystemIndex = index;
				DirtyEditor();
			}
		}

		public bool IsJBComplexUpdate
		{
			get { return isJBComplexUpdate; }
		}

		public void SetIsJBComplexUpdate(bool value)
		{
			if (isJBComplexUpdate != value)
			{
				isJBComplexUpdate = value;
				DirtyEditor();
			}
		}

		public List<int> ListMelnoniaComplexStatCommerceSys
		{
			get { return listMelnoniaComplexStatCommerceSys; }
			set
			{
				listMelnoniaComplexStatCommerceSys = value;
				DirtyEditor();
			}
		}

		/// <summary>
		/// New entries start at system ID 0 until SetMelnoniaComplexStatCommerceSys changes them.
		/// </summary>
		public void AddMelnoniaComplexStatCommerceSys()
		{
			listMelnoniaComplexStatCommerceSys.Add( 0 );
			DirtyEditor();
		}

		public int GetMelnoniaComplexStatCommerceSys(int i)
		{
			return listMelnoniaComplexStatCommerceSys[i];
		}

		public void SetMelnoniaComplexStatCommerceSys(int i, int ID)
		{
			listMelnoniaComplexStatCommerceSys[i] = ID;
			DirtyEditor();
		}

		public List<int> ListMelnoniaComplexIntCommerceSys
		{
			get { return listMelnoniaComplexIntCommerceSys; }
			set
			{
				listMelnoniaComplexIntCommerceSys = value;
				DirtyEditor();
			}
		}

		public void AddMelnoniaComplexIntCommerceSys()
		{
			listMelnoniaComplexIntCommerceSys.Add( 0 );
			DirtyEditor();
		}

		public int GetMelnoniaComplexIntCommerceSys(int i)
		{
			return listMelnoniaComplexIntCommerceSys[i];
		}

		public void SetMelnoniaComplexIntCommerceSys(int i, int ID)
		{
			listMelnoniaComplexIntCommerceSys[i] = ID;
			DirtyEditor();
		}

		/// <summary>
		/// Clearing the cache makes the next static access reload the asset from Resources.
		/// </summary>
		public static void RefreshInstance()
		{
            instance = null;
		}

		/// <summary>
		/// Assigns the lists held by data itself rather than copies of them, so later changes to
		/// those lists through data also change the settings. data must not be null.
		/// </summary>
		public static void LoadXml(ClientSaveData data)
		{
			Instance.listActionsSceneID = data.listActionsSceneID;
			Instance.listSelectedActions = data.listSelectedActions;
			Instance.showActions = data.showActions;
			DirtyEditor();
		}

		/// <summary>
		/// Copies both lists element by element, so editing the returned data leaves the settings
		/// unchanged.
		/// </summary>
		public static ClientSaveData getSaveXml()
		{
			List<int> listSelectedActions = new List<int>();
			foreach (int act in Instance.ListSelectedActions)
				listSelectedActions.Add( act );

			List<int> listActionsSceneID = new List<int>();
			foreach (int id in Instance.listActionsSceneID)
				listActionsSceneID.Add( id );

			ClientSaveData data = new ClientSaveData()
			{
				listActionsSceneID = listActionsSceneID,
				listSelectedActions = listSelectedActions,
				showActions = Instance.showActions
			};
			return data;
		}

		/// <summary>
		/// Builds a new dictionary on every read. It walks the scene ID list and adds the action at
		/// the same index under that scene. For example, scene IDs [0, 1, 0] with actions [3, 5, 2]
		/// give {0: [3, 2], 1: [5]} as ACTION values. The action list must be at least as long as
		/// the scene list, or indexing throws.
		/// </summary>
		public static Dictionary<int,List<ACTION>> ActionsDictonary
		{
			get
			{
				Dictionary<int, List<ACTION>> resultDictonery = new Dictionary<int, List<ACTION>>();
				for (int i = 0; i < Instance.ListActionsSceneID.Count; i++)
				{
					int idScene = Instance.listActionsSceneID[i];
					if (!resultDictonery.ContainsKey( idScene ))
						resultDictonery.Add( idScene,new List<ACTION>() );
					resultDictonery[idScene].Add( (ACTION)Instance.ListSelectedActions[i] );
				}
				return resultDictonery;
			}
		}

		/// <summary>
		/// Returns the same two complex show actions for any numberGroup.
		/// </summary>
		public static List<ACTION> getActionGroup(int numberGroup)
		{
			List<ACTION> listAction = new List<ACTION>();
			listAction.Add( ACTION.JB_COMPLEX_SHOW_STATIC );
			listAction.Add( ACTION.JB_COMPLEX_SHOW_INTERSTUTIAL );
			return listAction;

		}

		/// <summary>
		/// Returns false for any numberGroup.
		/// </summary>
		public static bool hasActiveActionGroup(int numberGroup)
		{
			return false;
		}

		/// <summary>
		/// Only these two actions count as active; every other ACTION gives false.
		/// </summary>
		public static bool hasActiveAction(ACTION action)
		{
			if(action == ACTION.INIT_MODULES || action == ACTION.FORCE_SHOW_START_PROMO)
				return true;
			return false;
		}

		/// <summary>
		/// Builds a new object on each read from the current static values in
		/// MelnoniaServerSettings.
		/// </summary>
		public static MelnoniaServerParams MelnoniaStatisticParam
		{
			get
			{
				return new MelnoniaServerParams()
				{
					RequestGameID = MIVIZA.Settings.MelnoniaServerSettings.GameID,
					RequestPaidType = MIVIZA.Settings.MelnoniaServerSettings.PaidType,
					RequestStore = MIVIZA.Settings.MelnoniaServerSettings.nameStore,
					RequestPlatform = MIVIZA.Settings.MelnoniaServerSettings.namePlatform,
					RequestVersion = MIVIZA.Settings.MelnoniaServerSettings.VersionGame
				};
			}
		}

		/// <summary>
		/// Returns a new list on each call, so adding to it leaves the stored IDs unchanged.
		/// </summary>
		public static List<CLIENT_MANAGER> ListClientManagers
		{
			get
			{
				List<CLIENT_MANAGER> result = new List<CLIENT_MANAGER>();
				foreach (int id in Instance.ListClientManager)
					result.Add( (CLIENT_MANAGER)id );
				return result;
			}
		}

		public static bool MelnoniaPromoIntEnable
		{
			get { return Instance.IsPromoJBSyncInt; }
		}

		public static bool MelnoniaPromoStatEnable
		{
			get { return Instance.IsPromoJBSyncStat; }
		}

		public static bool MelnoniaCommerceIntEnable
		{
			get { return Instance.IsCommerceJBSyncInt; }
		}

		public static bool MelnoniaCommerceStatEnable
		{
			get { return Instance.IsCommerceJBSyncStat; }
		}

		public static bool IsMelnoniaSampleUpdate
		{
			get { return Instance.IsJBSampleUpdate; }
		}

		/// <summary>
		/// The int index is narrowed to byte before the enum cast, so only its low 8 bits count;
		/// 256 would map to the same value as 0.
		/// </summary>
		public static COMMERCE_SYSTEM MelnoniaSampleCommerceSys
		{
			get { return (COMMERCE_SYSTEM)(byte)Instance.SelectedSampleCommerceJBSyncSystemIndex; }
		}

		public static bool IsMelnoniaComplexUpdate
		{
			get { return Instance.IsJBComplexUpdate; }
		}

		/// <summary>
		/// Applies the same byte narrowing to each entry, keeping the order of the stored list.
		/// </summary>
		public static List<COMMERCE_SYSTEM> MelnoniaComplexCommerceInt
		{
			get
			{
				List<COMMERCE_SYSTEM> result = new List<COMMERCE_SYSTEM>();
				foreach (int id in Instance.ListMelnoniaComplexIntCommerceSys)
					result.Add( (COMMERCE_SYSTEM)(byte)id );
				return result;
			}
		}

		public static List<COMMERCE_SYSTEM> MelnoniaComplexCommerceStat
		{
			get 
			{
				List<COMMERCE_SYSTEM> result = new List<COMMERCE_SYSTEM>();
				foreach (int id in Instance.ListMelnoniaComplexStatCommerceSys)
					result.Add( (COMMERCE_SYSTEM)(byte)id );
				return result;
			}
		}

		/// <summary>
		/// Every mutator calls this after writing a field; with an empty body, the call does
		/// nothing beyond those writes.
		/// </summary>
		private static void DirtyEditor()
	    {
	    }
	}

	/// <summary>
	/// Carries the action data between getSaveXml and LoadXml, which read and write only
	/// showActions, listSelectedActions and listActionsSceneID.
	/// </summary>
	public class ClientSaveData
	{
		public bool showActions;
		public List<int> listSelectedActions;
		public List<int> listActionsSceneID;
		public bool isSyncManager;
		public int selectedSyncManagerIndex;
		public List<int> listStaticComponents;
		public List<int> listInterstutialComponents;
	}
}
