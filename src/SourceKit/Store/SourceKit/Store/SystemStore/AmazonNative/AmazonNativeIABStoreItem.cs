/*
 * Product record for the native Amazon purchase system: ManagerID is fixed to NATIVE_AMAZON, and
 * every product field is set, with the type defaulting to Consumable.
 */
using System;

using MIVIZA.Common;

namespace MIVIZA.Store
{
	public class AmazonNativeIABStoreItem : StoreItem
	{
		public AmazonNativeIABStoreItem(string gameID, string storeID, string price,
		                                string productDescription, int amount, TypePurchare type = TypePurchare.Consumable ) : base(STORE_SYSTEM.NATIVE_AMAZON)
		{
			ProductGameID = gameID;
			ProductStoreID = storeID;
			ProductDescription = productDescription;
			Type = type;
			Price = price;
			Amount = amount;
		}
	}
}
