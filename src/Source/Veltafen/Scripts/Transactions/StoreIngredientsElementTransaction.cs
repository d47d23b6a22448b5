/*
 * Sells an ingredient through the shared StoreElementPurchase dialog; once it is paid, one
 * ingredient is added to the inventory and the store-item counter is raised.
 */
using Veltafen.DataResources;

namespace Veltafen
{
	public class StoreIngredientsElementTransaction : ITransaction<IStoreElementData>
	{
		public StoreIngredientsElementTransaction()
		{
		}

		public void Transaction(IStoreElementData product)
		{
			StoreElementPurchase.ShowDialog(product, () =>
			{
				Game.GetInventoryManager().GetIngredientManager().AddItem(product.GetId(), 1);
				Game.GetGameCountersManager().IncreaseCounter("AC_BUY_N_STORE_ITEMS", 1);
			});
		}
	}
}
