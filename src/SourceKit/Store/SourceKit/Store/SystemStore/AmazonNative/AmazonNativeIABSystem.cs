using System;
using System.Xml;
using UnityEngine;
using UnityEngine.Events;

namespace MIVIZA.Store
{
	/// <summary>
	/// Магазин Amazon (Native IAB): в этой сборке нет его SDK, поэтому покупка всегда отвечает "не оплачено"
	/// </summary>
	public class AmazonNativeIABSystem : StoreSystem
	{
		public override void Init(UnityAction<bool> callback)
		{
			foreach (XmlNode node in StoreProduct.getProductNodes(STORE_SYSTEM.NATIVE_AMAZON))
			{
				storage.addProduct(new AmazonNativeIABStoreItem(node.Attributes["game_id"].Value, node.Attributes["store_id"].Value,
					node.Attributes["price"].Value, node.Attributes["description"].Value, int.Parse(node.Attributes["amount"].Value)));
			}
			callback(true);
		}

		public override void buyProduct(StoreItem item, Action<PurchareCall> callback)
		{
			Debug.Log("Amazon IAB: purchase not paid " + item.ProductStoreID);
			callback(new PurchareCall(item, STATUS_TRANZ.FAIL));
		}
	}
}
