/*
 * Sells products through OpenIAB using the Google store key from StoreSettings. Init loads this
 * system's products from the store XML, keeps its callback and starts OpenIAB; that callback runs
 * once, when the billing-supported event arrives. buyProduct records the item and its callback and
 * starts the purchase, and a success or failure event ends it. The events are hooked only while
 * the component is enabled, so a disabled component finishes neither an init nor a purchase.
 */
using System;
using OnePF;
using UnityEngine;
using UnityEngine.Events;
using MIVIZA.Store.Settings;

namespace MIVIZA.Store
{
	public class OpenIABSystem : StoreSystem
	{
		private UnityAction<bool> callbackInit;

		public override void Init(UnityAction<bool> callback)
		{
			callbackInit = callback;
			StoreProduct.addProducts(storage, STORE_SYSTEM.OPEN_IAB);

			Options options = new Options();
			options.storeKeys.Add("STORE_GOOGLE", StoreSettings.OpenIABAppID);
			OpenIAB.init(options);
		}

		public override void buyProduct(StoreItem item, Action<PurchareCall> callback)
		{
			currentProductTranz = item;
			callbackPurchare = callback;
			OpenIAB.purchaseProduct(item.ProductStoreID);
		}

		private void OnEnable()
		{
			OpenIABEventManager.billingSupportedEvent += billingSupported;
			OpenIABEventManager.purchaseSucceededEvent += purchaseSucceeded;
			OpenIABEventManager.purchaseFailedEvent += purchaseFailed;
		}

		private void OnDisable()
		{
			OpenIABEventManager.billingSupportedEvent -= billingSupported;
			OpenIABEventManager.purchaseSucceededEvent -= purchaseSucceeded;
			OpenIABEventManager.purchaseFailedEvent -= purchaseFailed;
		}

		private void billingSupported()
		{
			if (callbackInit != null)
			{
				callbackInit(true);
				// Cleared so that a repeated billing-supported event does not report init a second
				// time.
				callbackInit = null;
			}
		}

		private void purchaseSucceeded(Purchase purchase)
		{
			// A success for another SKU, or one that arrives with no purchase pending, is ignored.
			if (currentProductTranz == null || purchase.Sku != currentProductTranz.ProductStoreID) return;

			if (currentProductTranz.Type == TypePurchare.Consumable)
			{
				// A consumable product is consumed through OpenIAB before the success is reported.
				OpenIAB.consumeProduct(purchase);
			}
			endTranz(STATUS_TRANZ.SUCCESS);
		}

		private void purchaseFailed(int errorCode, string error)
		{
			Debug.Log("OpenIAB purchase failed: " + error);
			if (currentProductTranz == null) return;
			endTranz(STATUS_TRANZ.FAIL);
		}

		private void endTranz(STATUS_TRANZ status)
		{
			StoreItem item = currentProductTranz;
			// Cleared before the callback runs, so the callback can start the next purchase and
			// later events find nothing pending.
			currentProductTranz = null;
			callbackPurchare(new PurchareCall(item, status));
		}
	}
}
