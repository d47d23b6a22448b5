/*
 * Buys a charge element by showing the store purchase dialog with a callback that adds one unit of
 * its id to inventory.
 */
using Veltafen.DataResources;
using System;

namespace Veltafen
{
	public class BuyChargeCollectionElementTransaction : ITransaction<ChargeElementData>
	{
		public BuyChargeCollectionElementTransaction()
		{
		}

		public void Transaction(ChargeElementData product)
		{
			// The lambda defers the add, so the item is granted only when the dialog invokes it.
			StoreElementPurchase.ShowDialog(product, () => Game.GetInventoryManager().GetOtherManager().AddItem(product.GetId(), 1));
		}
	}
}
