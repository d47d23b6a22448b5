using System;
using UnityEngine;
using UnityEngine.Events;

namespace MIVIZA.Store
{
	/// <summary>
	/// Магазин Fortumo: в этой сборке нет его SDK, поэтому покупка всегда отвечает "не оплачено"
	/// </summary>
	public class FortumoSystem : StoreSystem
	{
		public override void Init(UnityAction<bool> callback)
		{
			StoreProduct.addProducts(storage, STORE_SYSTEM.FORTUMO);
			callback(true);
		}

		public override void buyProduct(StoreItem item, Action<PurchareCall> callback)
		{
			Debug.Log("Fortumo: purchase not paid " + item.ProductStoreID);
			callback(new PurchareCall(item, STATUS_TRANZ.FAIL));
		}
	}
}
