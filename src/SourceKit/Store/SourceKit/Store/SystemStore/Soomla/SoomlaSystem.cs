using System;
using UnityEngine;
using UnityEngine.Events;

namespace MIVIZA.Store
{
	/// <summary>
	/// Магазин Soomla: в этой сборке нет его SDK, поэтому покупка всегда отвечает "не оплачено"
	/// </summary>
	public class SoomlaSystem : StoreSystem
	{
		public override void Init(UnityAction<bool> callback)
		{
			StoreProduct.addProducts(storage, STORE_SYSTEM.SOOMLA);
			callback(true);
		}

		public override void buyProduct(StoreItem item, Action<PurchareCall> callback)
		{
			Debug.Log("Soomla: purchase not paid " + item.ProductStoreID);
			callback(new PurchareCall(item, STATUS_TRANZ.FAIL));
		}
	}
}
