using System;
using UnityEngine;
using UnityEngine.Events;

namespace MIVIZA.Store
{
	/// <summary>
	/// Магазин MarkerMetro: в этой сборке нет его SDK, поэтому покупка всегда отвечает "не оплачено"
	/// </summary>
	public class MarkerMetroSystem : StoreSystem
	{
		public override void Init(UnityAction<bool> callback)
		{
			StoreProduct.addProducts(storage, STORE_SYSTEM.MARKER_METRO);
			callback(true);
		}

		public override void buyProduct(StoreItem item, Action<PurchareCall> callback)
		{
			Debug.Log("MarkerMetro: purchase not paid " + item.ProductStoreID);
			callback(new PurchareCall(item, STATUS_TRANZ.FAIL));
		}
	}
}
