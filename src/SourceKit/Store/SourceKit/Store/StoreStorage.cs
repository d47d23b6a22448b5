/*
 * Holds the store module's runtime product catalogue and completes purchases. Products live in a
 * dictionary keyed by store ID that Init creates, so Init must run before addProduct or any
 * lookup. purchaseSucceeded is the completion callback handed to store systems: on success it
 * sends a purchase statistic and passes the item and amount to the callback that StoreController
 * stored. In every case it clears that callback afterwards.
 */
using UnityEngine;

using System.Collections.Generic;

using MIVIZA.Common;

namespace MIVIZA.Store
{
	public class StoreStorage : AbstractStorage
	{
		Dictionary<string, IStoreItem> dictProducts;		
		StoreData settings;
		
		public StoreData StoreSettings {get {return settings;} } 
		public override ModuleSettings Settings 
		{ 
			get {return settings;} 
			set { settings = value as StoreData;}
		}


		public StoreStorage() {}
		public override void Create (StatisticSystem statistic)
		{
			this.statistic = statistic;
		}
		

		public override void Init ()
		{
			dictProducts = new Dictionary<string, IStoreItem>();
		}		
	
		public void addProduct(StoreItem product)
		{
			// Dictionary.Add throws ArgumentException if a product with the same store ID is
			// already present.
			dictProducts.Add (product.ProductStoreID,product);
			
		}
		
		public List<IStoreItem> getProducts ()
		{
			return new List<IStoreItem>(dictProducts.Values);
		}
		/// <summary>
		/// Linear scan by game ID; the first match is returned, or null when none matches.
		/// </summary>
		public IStoreItem getProduct(string game_id)
		{
			foreach( IStoreItem product in dictProducts.Values)
			{
				if(product.ProductGameID == game_id) return product;
			}
			return null;
		}
		
		public Dictionary<string,IStoreItem> AllProducts{get{return dictProducts;}}
		
		public StoreItem getStoreProduct(string store_id)
		{
			if(dictProducts.ContainsKey(store_id))return dictProducts[store_id] as StoreItem;
			
			Debug.LogError("Product not found store_id = "+store_id);
			return null;
		}
		
		public System.Action<StoreItem, int> purcharesResultCallback;
		
		public void purchaseSucceeded(PurchareCall callback)
		{
			if(callback.Status ==  STATUS_TRANZ.SUCCESS)
			{
				statistic.sendStatistic( new StoreStatisticData()
				{
					TypeStatistic = STAT_TYPE.BUY_PURCHARES,
					PurcharesID = callback.Item.ProductGameID
				});
				int amaunt =  callback.Amount;
				// -1 means the system reported no amount, so the item's configured Amount is used.
				// Example: a reported 5 is passed on as 5, while -1 with Amount 100 passes 100.
				if(callback.Amount == -1) amaunt = callback.Item.Amount;
				purcharesResultCallback(callback.Item, amaunt);
			}
			else
			{
			    Debug.Log ("Tranzaction falled");	
			}
			purcharesResultCallback = null;		
		}
	}
}
