/*
 * Buys one tool from the store through StoreBuyUseDialog. Unlike the dialog-based transactions,
 * the balance check runs inside the buy action, at the moment the player buys, and a short balance
 * opens the bank from there. A successful buy deducts the price, adds one tool to the inventory,
 * reports the purchase and raises two game counters by one each. The dialog is created only when
 * no STORE_BUY_USE_DIALOG window is open, so a call while it is showing does nothing.
 */
using System;
using Veltafen.DataResources;

namespace Veltafen
{
	public class StoreToolElementTransaction : ITransaction<IStoreElementData>
	{
		public void Transaction (IStoreElementData product)
		{
			// A MoneyType other than silver or gold matches neither branch, so buying does
			// nothing.
			Action action = () => {
				
				if(product.GetMoneyType() == MoneyType.silver)
				{
					if(Game.GetPlayerStats().GetSilver() >= product.GetPrice())
					{
						Game.GetPlayerStats().AddSilver(-product.GetPrice());
						// The quantity is always 1, whatever the price. For example, a 50-silver
						// tool takes 50 silver and adds one tool.
						Game.GetInventoryManager().GetToolManager().AddItem(product.GetId(),1);
						
						// Statistics
						Singleton<StatsManager>.GetSingleton().SendPurchase(product.GetId() , product.GetPrice() , 0);

						// Both counters rise by one per successful buy. A failed buy only opens
						// the bank.
						Game.GetGameCountersManager().IncreaseCounter("AC_BUY_N_STORE_ITEMS" , 1);
						Game.GetGameCountersManager().IncreaseCounter("AC_BUY_N_TOOLS_ITEMS" , 1);
					}
					else
					{
						Bank.ShowBank();
					}
				}
				else if(product.GetMoneyType() == MoneyType.gold)
				{
					if(Game.GetPlayerStats().GetGold() >= product.GetPrice())
					{
						Game.GetPlayerStats().AddGold(-product.GetPrice());
						Game.GetInventoryManager().GetToolManager().AddItem(product.GetId(),1);
						
						// Statistics
						Singleton<StatsManager>.GetSingleton().SendPurchase(product.GetId() , 0 , product.GetPrice());

						Game.GetGameCountersManager().IncreaseCounter("AC_BUY_N_STORE_ITEMS" , 1);
						Game.GetGameCountersManager().IncreaseCounter("AC_BUY_N_TOOLS_ITEMS" , 1);
					}
					else
					{
						Bank.ShowBank();
					}
				}
					
			};

            StoreBuyUseDialog.StoreBuyUseDialogData data = new StoreBuyUseDialog.StoreBuyUseDialogData()
            {
                Element = product,
                BuyAction = action
            };

            if (!Game.GetWindowState().ExistWindow("STORE_BUY_USE_DIALOG"))
            {
            	StoreBuyUseDialog.Create(data);
            }
		}
	}
}
