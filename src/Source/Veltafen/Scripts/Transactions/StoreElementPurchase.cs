using Veltafen.DataResources;
using System;

namespace Veltafen
{
	// the steps of StoreFoodElementTransaction that the store transactions written beside it share: the buy dialog, whose
	// buy pays the price in its money and gives the item, or opens the bank when there is too little
	public static class StoreElementPurchase
	{
		public static void ShowDialog(IStoreElementData product, Action give)
		{
			var dialogData = new StoreBuyUseDialog.StoreBuyUseDialogData()
			{
				Element = product,
				BuyAction = () => Buy(product, give)
			};

			if (!Game.GetWindowState().ExistWindow("STORE_BUY_USE_DIALOG"))
			{
				StoreBuyUseDialog.Create(dialogData);
			}
		}

		private static void Buy(IStoreElementData product, Action give)
		{
			int price = product.GetPrice();
			if (product.GetMoneyType() == MoneyType.silver)
			{
				if (Game.GetPlayerStats().GetSilver() < price)
				{
					Bank.ShowBank();
					return;
				}
				Game.GetPlayerStats().AddSilver(-1 * price, false);
				Singleton<StatsManager>.GetSingleton(false).SendPurchase(product.GetId(), price, 0);
			}
			else if (product.GetMoneyType() == MoneyType.gold)
			{
				if (Game.GetPlayerStats().GetGold() < price)
				{
					Bank.ShowBank();
					return;
				}
				Game.GetPlayerStats().AddGold(-1 * price, false);
				Singleton<StatsManager>.GetSingleton(false).SendPurchase(product.GetId(), 0, price);
			}
			else
			{
				return;
			}
			give();
		}
	}
}
