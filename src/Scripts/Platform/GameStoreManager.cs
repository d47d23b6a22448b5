/*
 * Loads the store catalogue once the game controller reports it is initialized, picking the XML
 * source by build flags. On network builds it also merges in price and amount from the platform
 * store API. Other code reads the list and refreshes promotion flags through RefreshBonus. Items
 * are bought either from the local silver balance or through the platform, whose success callback
 * grants the goods. A static flag keeps one persistent instance across scene loads.
 */
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine;
using System.Collections;
using System;
using MIVIZA;
using MIVIZA.Store;

namespace Veltafen
{
    public class GameStoreManager : Singleton<GameStoreManager>
    {

		#region variables

		/// <summary>
		/// Static and never cleared here, so only the first Awake ever runs initialization.
		/// </summary>
		private static bool started = false;
		
		private List<GameStoreItem> dataList;

		public bool OnPanelCreate {get; set;}

		#endregion

		public GameStoreManager ()
		{

		}

		/// <summary>
		/// The first instance survives scene loads and starts loading; any later copy destroys its
		/// own GameObject.
		/// </summary>
		void Awake ()
		{
			if (!started) 
			{
				started = true;
				DontDestroyOnLoad (this.gameObject);
				StartCoroutine (cor_Init ());
			}
			else {
				GameObject.Destroy (this.gameObject);
				return;
			}
		}

		#region init blok

		/// <summary>
		/// Polls every 0.2 s, so dataList stays null until loading ends, and the lookups and
		/// RefreshBonus iterate it.
		/// </summary>
		IEnumerator cor_Init ()
		{
			while (!Singleton<GameController>.GetSingleton (false).GameInitialized) {
				yield return new WaitForSeconds (0.2f);
			}
			OnPanelCreate = false;
			// Without network features the base XML is used unchanged and three random collection
			// items are appended.
			if (!GameSettings.EnableNetworkFeature) {
				dataList = new XmlGameStoreDataReader ().Read ("Data/store/game_store_items");
				GenerateCollectionPurchares ();
			} else {
				// Entries marked real take price and amount from the platform, or are deactivated
				// and left out when it has no product info. Non-real entries are kept as they are,
				// and only the real ones go to the timer system.
				if( CrSettings.EnableAmazonUnderBuild )
				{
					gameObject.AddComponent<AmazonUndergoundTimerSystem> ();
					List<GameStoreItem> dataListReal = new List<GameStoreItem>();
					dataList = new List<GameStoreItem>();
					List<GameStoreItem> localDataList = new XmlGameStoreDataReader ().Read ("Data/store/game_store_items_amazon");

					foreach (GameStoreItem temp in localDataList) {
						IStoreItem s = null;
						if (temp.getReal()) {
						   s = MIVIZA_API.getProductInfo (temp.getStoreID ());
							if (s != null) {
								temp.Refresh (s.Price, s.Amount);
								dataList.Add (temp);
								dataListReal.Add( temp );
							} else {
								temp.ActivePurchares = false;
							}
						} else {
							dataList.Add( temp );
						}
					}
					GetComponent<AmazonUndergoundTimerSystem>().Init( dataListReal );
					Debug.Log ("Count Active Purchares = " + dataList.Count);
				} else {
					dataList = new List<GameStoreItem>();
					List<GameStoreItem> localDataList = null;
					if( CrSettings.EnableGPBuild )
					{
						// The reward wall credits gold through AddMoneyOffer.
						MIVIZA_API.setRewardWallAction(AddMoneyOffer);
						localDataList = new XmlGameStoreDataReader ().Read ("Data/store/game_store_items_google_play");
					} else if(CrSettings.EnableWP8Build){
						localDataList = new XmlGameStoreDataReader ().Read ("Data/store/game_store_items_wp8");
					} else {
						localDataList = new XmlGameStoreDataReader ().Read ("Data/store/game_store_items_network");
					}	
					foreach (GameStoreItem temp in localDataList) {
						IStoreItem s = null;
						// A negative amount keeps the entry without a platform lookup; other
						// entries get price, amount and currency, or are deactivated and dropped.
						if (temp.getAmount() < 0 ) {
							dataList.Add (temp);
						} else {
							s = MIVIZA_API.getProductInfo (temp.getStoreID ());
							if (s != null) {
								temp.Refresh (s.Price, s.Amount, s.CurrencyType);
								dataList.Add (temp);
							} else {
								temp.ActivePurchares = false;
							}
						}
					}
					Debug.Log ("Count Active Purchares = " + dataList.Count);
				}
			}
		}

		/// <summary>
		/// Pushes current discount and bank-bonus validity into each item the platform knows;
		/// bankBonus -1 makes StockRefresh keep each item's own bonus amount.
		/// </summary>
		public void RefreshBonus()
		{
			StockData data = new StockData ();
			data.isDiscount = Singleton<DiscountController>.GetSingleton (false).DiscountIsValid ();
			data.isBonus = Singleton<BankBonusController> .GetSingleton (false).BankBonusIsValid ();
			data.bankBonus = -1;
			foreach (GameStoreItem temp in dataList) {
				IStoreItem s = MIVIZA_API.getProductInfo (temp.getStoreID ());
				if (s != null ) {
					temp.StockRefresh (data);
				}
			}
		}

		void GenerateCollectionPurchares ()
		{
			// Integer Random.Range excludes the upper bound, so count is 10 to 34 here; a count of
			// 12 yields element id "CE0012".
			int count = UnityEngine.Random.Range (10, 35);
			dataList.Add (new CollectionStoreItem("Item_1", "CE00" + count, "2000"));
			count = UnityEngine.Random.Range (36, 60);
			dataList.Add (new CollectionStoreItem("Item_2", "CE00" + count, "2000"));
			count = UnityEngine.Random.Range (61, 80);
			dataList.Add (new CollectionStoreItem("Item_3", "CE00" + count, "2000"));
		}

		/// <summary>
		/// Linear search that returns the first match or null.
		/// </summary>
		public GameStoreItem GetDataById (string id)
		{
			foreach (GameStoreItem temp in dataList) {
				if( temp.getID() == id ) {
					return temp;
				}
			}
			return null;
		}


		/// <summary>
		/// Maps platform purchase callbacks back to catalogue items.
		/// </summary>
		private GameStoreItem getByStoreID( string storeID )
		{
			foreach (GameStoreItem temp in dataList) {
				if( temp.getStoreID() == storeID ) {
					return temp;
				}
			}
			return null;
		}

		/// <summary>
		/// Returns the live list, not a copy.
		/// </summary>
		public List<GameStoreItem> GetProducts ()
		{
			return dataList;
		}

		#endregion

		public void AddMoneyOffer (int credites)
		{
			Game.GetPlayerStats().AddGold( credites, false );
		}

		/// <summary>
		/// Only the two known ids open a wall; any other id does nothing.
		/// </summary>
		public void ShowOfferWall(string ID )
		{
			if( ID == "NativeX_Offer" )
			{
				MIVIZA_API.showCommerceOfferWall(MIVIZA.COMMERCE_SYSTEM.NATIVE_X);
			} else if(ID == "Supersonic_Offer" ) {
				MIVIZA_API.showCommerceOfferWall(MIVIZA.COMMERCE_SYSTEM.SUPERSONIC);
			}
		}

        #region buy

        public void PurchaseItem(GameStoreItem data)
        {
			// The local bank path pays in silver: with 1200 silver and a price of 500 the item is
			// given and silver becomes 700. When silver is short, nothing is given or charged.
			if (GameSettings.LocalBank)
			{
				if (Singleton<FirstPurchaseBonusController>.GetSingleton(false).FirstPurchaseBonusIsValid())
                {
					Game.GetInventoryManager().GetFoodManager().AddItem("F0002", 7);
					Game.GetInventoryManager().GetFoodManager().AddItem("F0003", 3);
					Singleton<FirstPurchaseBonusController>.GetSingleton(false).ResetFirstPurchaseBonus();
				}

                int currentSilver = Game.GetPlayerStats().GetSilver();
                if (data.getPriceValue() <= currentSilver)
                {
                    data.Give();
                    Game.GetPlayerStats().SetSilver((int)(currentSilver - data.getPriceValue()));
                    Singleton<Bank>.GetSingleton(false).RefreshCoins();
				}
			}
			else
			    { 
				    // Nothing is granted here; SuccessedPurchares grants the item when the store
				    // reports success.
				    MIVIZA_API.buyProduct ( MIVIZA_API.getProductInfo(data.getStoreID()), SuccessedPurchares );
				}
			Game.Save();
        }

		/// <summary>
		/// Only the dialog's Yes action spends gold: it gives the pack and deducts its price, or it
		/// opens the bank when gold is short. A pack without its own texture uses a default offer
		/// texture.
		/// </summary>
		public void PurchaseLocalOffer (OfferPackStoreItem data)
		{
			int currentGold = Game.GetPlayerStats ().GetGold ();
			InfoIconDialogYesNo.Data d = new InfoIconDialogYesNo.Data ();
			System.Action action = () =>
			{
				if (data.getPriceValue () <= currentGold) {
					data.Give ();
					Game.GetPlayerStats ().SetGold ((int)(currentGold - data.getPriceValue ()));
					if (Singleton<Bank>.GetSingleton (false))
						Singleton<Bank>.GetSingleton (false).RefreshCoins (); 
				} else {
					Bank.ShowBank ();
				}
			};

			Texture2D tex = data.GetTexture ();
			if (tex == null)
				tex = Resources.Load<Texture2D> ("Textures/offers/1");

			d.Icon = tex;
			d.Title = Veltafen.DataResources.Localization.GetText ("store_buy_offer_title");
			d.Message = Veltafen.DataResources.Localization.GetText ("store_buy_offer_message");
			d.NegativeButtonTitle = Veltafen.DataResources.Localization.GetText ("store_buy_offer_no");
			d.PositiveButtonTitle = Veltafen.DataResources.Localization.GetText ("store_buy_offer_yes");
			d.NegativeAction = null;
			d.PositiveAction = action;
			InfoIconDialogYesNo.Create (d);
		}

		/// <summary>
		/// Grants the first-purchase food bonus once while it is valid, and starts the Amazon timer
		/// for the item on Amazon builds. It then gives the item and refreshes the bank display if
		/// a Bank exists.
		/// </summary>
		private void SuccessedPurchares( IStoreItem item, int amount)
		{
			GameStoreItem data = getByStoreID( item.ProductGameID );

			if (Singleton<FirstPurchaseBonusController>.GetSingleton(false).FirstPurchaseBonusIsValid())
			{
				Game.GetInventoryManager().GetFoodManager().AddItem("F0002", 7);
				Game.GetInventoryManager().GetFoodManager().AddItem("F0003", 3);
				Singleton<FirstPurchaseBonusController>.GetSingleton(false).ResetFirstPurchaseBonus();
			}
			if (CrSettings.EnableAmazonUnderBuild) 
			{
				GetComponent<AmazonUndergoundTimerSystem> ().timerStart (data.getID ());
			}
			data.Give ();
			if (Singleton<Bank>.GetSingleton (false)) {
				Singleton<Bank>.GetSingleton (false).RefreshCoins ();
			} 
		}

        #endregion
    }
}
