/*
 * Runs the store module at runtime. StoreController creates a StoreStorage, adds one StoreSystem
 * component per selected system through SystemsAdvert.addSystem, and on first initialisation
 * caches the main store XML and seeds the trial counter in PlayerPrefs. InitModule then picks the
 * trial system, after which the controller answers product queries from storage and routes each
 * purchase to the system named by the item's ManagerID. StoreStorage.purchaseSucceeded serves as
 * the completion callback. StoreItem is the base product record, StoreSystem is the base for the
 * system components, and PurchareCall carries a purchase outcome back to storage.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using MIVIZA.Common;

namespace MIVIZA.Store
{
	public class StoreController : Module<StoreSystem, StoreUpdater, StoreStorage> 
	{		
		public override MODULES ModuleID 
		{ 
			get {
				return MODULES.STORE;
			} 
		}		
		public override void createStorage ()
		{
			storage = new StoreStorage();
		}
	
		public override void FirstInitModule (ModuleSettings settings)
		{
			// Loads the TextAsset at StorePathMainXML and caches its text under Utils.storeXmlKey;
			// if nothing exists at that path, the cast yields null and reading .text throws
			// NullReferenceException.
			string mainXML = ((TextAsset)Resources.Load(Settings.StoreSettings.StorePathMainXML, typeof(TextAsset))).text; 
	    	SaveManager.saveXmlInCache(Utils.storeXmlKey, mainXML);
			Debug.Log (mainXML);
			// Seeds the trial counter with the configured period; AddTrialStep counts it down and
			// ReturnTrialPeriod reads it.
			PlayerPrefs.SetInt(Utils.storeTrialKey, Settings.StoreSettings.TrialPeriod);
		}
		
		protected override StoreSystem addSelectSystem (int typeSystem)
		{
			return SystemsAdvert.addSystem(this, systemsContainer,(STORE_SYSTEM) typeSystem);
		}

		ITrialSystem trialSystem;
		/// <summary>
		/// The last system flagged IsTrialSystem wins. If it does not implement ITrialSystem,
		/// trialSystem becomes null and an error is logged.
		/// </summary>
		protected override void InitModule()
		{
			foreach(StoreSystem sys in systems.Values)
			{
				if(sys.IsTrialSystem)
				{
					trialSystem = sys as ITrialSystem;
					if(trialSystem == null)
					{
						Debug.LogError("System Buy App no Supported");
					}
				}
			}
		
			Debug.Log("<color=green> "+ToString()+": complete initilisation. Count products = "+storage.getProducts().Count+" </color>");
		}
		
		public bool IsTrial 
		{
			get
			{
				if(trialSystem == null) 
				{
					Debug.Log("System Buy App is not initialisation");
					return false;
				}
				return trialSystem.IsTrial;
			}
		}

		/// <summary>
		/// True only while in trial and once the counter has dropped below zero. Example: with
		/// period 2 seeded, three AddTrialStep calls leave -1, so this returns true.
		/// </summary>
		public bool ReturnTrialPeriod
		{
			get
			{
				if(!IsTrial) return false;
				Debug.Log("Return trial period" + PlayerPrefs.GetInt(Utils.storeTrialKey));
				if(PlayerPrefs.GetInt(Utils.storeTrialKey) < 0) return true;
				return false;
			}
		}

		/// <summary>
		/// Subtracts one on each call with no lower bound, so the counter keeps going further
		/// negative.
		/// </summary>
		public void AddTrialStep()
		{
			PlayerPrefs.SetInt(Utils.storeTrialKey, PlayerPrefs.GetInt(Utils.storeTrialKey)-1);
		}
		
		/// <summary>
		/// With no trial system set, this logs and returns without ever invoking successCallback.
		/// </summary>
		public void buyFullApplication(Action<bool> successCallback)
		{
			if(trialSystem == null) 
			{
				Debug.Log("System Buy App is not initialisation");
				return;
			}
			trialSystem.buyFull(successCallback);
		}
		
		
		public List<IStoreItem> Products { get { return storage.getProducts(); } }
		
		/// <summary>
		/// Filters by each item's ManagerID and returns a new list on each call.
		/// </summary>
		public List<IStoreItem> getProductsSystem(STORE_SYSTEM system)
		{
			List<IStoreItem> product = storage.getProducts();
			List<IStoreItem> returnProducts = new List<IStoreItem>();
			foreach(IStoreItem item in product)
			{
				if((item as StoreItem).ManagerID == system) returnProducts.Add(item);
			}
			return returnProducts;
		}
		/// <summary>
		/// The owning system is found by using ManagerID as the int key into systems. While that
		/// system's IsTranz is true, the request is logged and dropped without calling
		/// resultCallback. Storage holds a single pending callback for all systems.
		/// </summary>
		public void buyProduct(IStoreItem product, Action<StoreItem, int> resultCallback)
		{
			StoreItem sItem = product as StoreItem;
			if(!(systems[(int)sItem.ManagerID]).IsTranz) 
			{ 
				storage.purcharesResultCallback = resultCallback; 
				systems[(int)sItem.ManagerID].buyProduct(sItem, storage.purchaseSucceeded); 
			}
			else Debug.Log("Tranzaction not completed. Please Wait");
			
		}
		
		/// <summary>
		/// Looks up by game ID, not store ID; logs an error and returns null when nothing matches.
		/// </summary>
		public IStoreItem getProductInfo(string idItem)
		{
			IStoreItem product = storage.getProduct(idItem);
			
			if(product != null) { return product; }
			
			Debug.LogError("No product name = "+idItem);
			return null;
		}
		
		/// <summary>
		/// Logs each product and returns the store IDs in dictionary enumeration order.
		/// </summary>
		public string[] getDebugListProducts()
		{
			string[] ids = new string[storage.getProducts().Count];
			int i = 0;
			
			foreach(StoreItem item in storage.getProducts())
			{
				Debug.Log("Product name = " + item.ProductGameID + ", id = " + item.ProductStoreID + ", amount = "+ item.Amount);
				
				ids[i] =  item.ProductStoreID;
				i++;
			}
			
			return ids;
		}
	}
	
	/// <summary>
	/// Base product record: the constructor marks the item active with an empty currency, and
	/// subclasses set IDs, price, amount and type.
	/// </summary>
	public abstract class StoreItem : IStoreItem
	{
		protected StoreItem(STORE_SYSTEM managerID)
		{
			ManagerID = managerID;
			CurrencyType = string.Empty;
			IsActiveStore = true;
		}

		public void refresh(string description, string price, string currencyCode)
		{
			ProductDescription = description;
			Price = price;
			CurrencyType = currencyCode;
		}

		/// <summary>
		/// Leaves CurrencyType unchanged, unlike the three-argument overload.
		/// </summary>
		public void refresh(string description, string price)
		{
			ProductDescription = description;
			Price = price;
		}

		public void setNoActive()
		{
			IsActiveStore = false;
		}

		public bool IsActiveStore {get;private set;}
		public STORE_SYSTEM ManagerID {get; protected set;}
		public string ProductStoreID {get; protected set;}
		public string ProductGameID {get; protected set;}
		public string Price {get; protected set;}
		public string CurrencyType {get; protected set;}
		public string ProductDescription {get; protected set;}
		public int Amount {get; protected set;}
		public TypePurchare Type {get; protected set;}
	}

	public class StoreStatisticData : AbstractStatisticData
	{
		public StoreStatisticData()
		{
		}
		public string PurcharesID {get; set;}
	}
	/// <summary>
	/// Base for the per-system components. Assigning SettingsSys also copies IsTrial into
	/// IsTrialSystem, which StoreController.InitModule reads to pick the trial system.
	/// </summary>
	public abstract class StoreSystem : AbstractSystem	
	{
		protected StoreStorage storage;
		protected SettingsStoreSystem settingsSys;
		
		public override AbstractStorage Storage 
		{ 
			set { storage = value as StoreStorage; }
		}		
		
		public override AbstractSettingsSystem SettingsSys 
		{ 
			get{return settingsSys;}
			set
			{ 
				settingsSys = value as SettingsStoreSystem;
				IsTrialSystem = settingsSys.IsTrial;
			}
		}		
		
		public bool IsTrialSystem {get; set;}
		
		/// <summary>
		/// True while currentProductTranz is non-null; StoreController.buyProduct refuses new
		/// purchases on this system during that time.
		/// </summary>
		public bool IsTranz {get {return !(currentProductTranz == null);}}
		protected Action<PurchareCall> callbackPurchare;
		protected StoreItem currentProductTranz;
		

		public abstract void buyProduct(StoreItem item, Action<PurchareCall> callback);

	}
	public class PurchareCall
	{
		StoreItem item;
		STATUS_TRANZ status;
		int amount;
		/// <summary>
		/// An amount of -1 tells StoreStorage.purchaseSucceeded to use the item's own Amount
		/// instead.
		/// </summary>
		public PurchareCall(StoreItem item, STATUS_TRANZ status, int amount = -1)
		{
			this.item = item;
			this.status = status;
			this.amount = amount;
		}
		public StoreItem Item { get { return item; } }
		public STATUS_TRANZ Status { get { return status; } }
		public int Amount { get { return amount; } }
	}
}
