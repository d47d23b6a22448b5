/*
 * Sells a store item for silver or gold through the buy/use dialog. Transaction builds a buy
 * action and hands it to a new dialog, but only when no window under the dialog's name is already
 * open; otherwise the call does nothing. The balance is checked only when the dialog runs the
 * action, so it uses the money held at that moment. An item priced in neither currency does
 * nothing.
 */
using Veltafen.DataResources;
using System;

namespace Veltafen
{
	public class StoreDifferentElementTransaction : ITransaction<IStoreElementData>
	{
		public StoreDifferentElementTransaction()
		{
		}

		public void Transaction(IStoreElementData product)
		{
			Transaction(product, null);
		}

		// onBought runs after a paid purchase
		public void Transaction(IStoreElementData product, Action onBought)
		{
			// On a buy, the price is paid first and then one item is given. The spend is reported
			// in the silver slot of SendPurchase, or the gold slot below, and the purchase is
			// counted. With too little money nothing is paid and the bank opens instead.
			var transaction = new Action(() =>
			{
				if (product.GetMoneyType() == MoneyType.silver)
				{
					if (Game.GetPlayerStats().GetSilver() >= product.GetPrice())
					{
						Game.GetPlayerStats().AddSilver(-1 * product.GetPrice(), false);
						Game.GetInventoryManager().GetOtherManager().AddItem(product.GetId(), 1);
						Singleton<StatsManager>.GetSingleton(false).SendPurchase(product.GetId(), product.GetPrice(), 0);
						Game.GetGameCountersManager().IncreaseCounter("AC_BUY_N_STORE_ITEMS", 1);

						if (onBought != null)
						{
							onBought();
						}
					}
					else
					{
						Bank.ShowBank();
					}
				}
				else if (product.GetMoneyType() == MoneyType.gold)
				{
					// Equal money is enough: 100 gold buys an item priced 100 and leaves 0.
					if (Game.GetPlayerStats().GetGold() >= product.GetPrice())
					{
						Game.GetPlayerStats().AddGold(-1 * product.GetPrice(), false);
						Game.GetInventoryManager().GetOtherManager().AddItem(product.GetId(), 1);
						Singleton<StatsManager>.GetSingleton(false).SendPurchase(product.GetId(), 0, product.GetPrice());
						Game.GetGameCountersManager().IncreaseCounter("AC_BUY_N_STORE_ITEMS", 1);

						if (onBought != null)
						{
							onBought();
						}
					}
					else
					{
						Bank.ShowBank();
					}
				}
			});

			var dialogData = new StoreBuyUseDialog.StoreBuyUseDialogData()
			{
				Element = product,
				BuyAction = transaction
			};

			if (!Game.GetWindowState().ExistWindow("STORE_BUY_USE_DIALOG"))
			{
				StoreBuyUseDialog.Create(dialogData);
			}
		}
	}
}
