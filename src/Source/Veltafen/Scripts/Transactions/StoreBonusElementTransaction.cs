/*
 * Sells a bonus through the shared StoreElementPurchase dialog; once the price is paid it adds one
 * bonus to the inventory, raises the store-item and store-bonus counters and notifies the manual
 * manager.
 */
using Veltafen.DataResources;

namespace Veltafen
{
	public class StoreBonusElementTransaction : ITransaction<IStoreElementData>
	{
		public StoreBonusElementTransaction()
		{
		}

		public void Transaction(IStoreElementData product)
		{
			StoreElementPurchase.ShowDialog(product, () =>
			{
				Game.GetInventoryManager().GetBonusManager().AddItem(product.GetId(), 1);
				Game.GetGameCountersManager().IncreaseCounter("AC_BUY_N_STORE_ITEMS", 1);
				Game.GetGameCountersManager().IncreaseCounter("AC_BUY_N_STORE_BONUSES", 1);

				Game.GetManualManager().bonus_bon002_buyed(product);
			});
		}
	}
}
