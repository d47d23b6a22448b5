/*
 * Completes a tool purchase made during a search. Depending on the tool's currency, it checks the
 * gold or silver balance. If the balance is enough, it deducts the price, adds one unit of the
 * tool and reports the purchase; otherwise it opens the bank. A tool priced in any other currency
 * falls through both branches and nothing happens.
 */
using UnityEngine;
using Veltafen.DataResources;

namespace Veltafen
{
    public class BuyToolInSearchTransaction : ITransaction<ToolData>
	{
		public void Transaction(ToolData product)
		{
			if (product.GetMoneyType() == MoneyType.gold)
			{
                if (Game.GetPlayerStats().GetGold() >= product.GetPrice())
				{	
					Game.GetPlayerStats().AddGold(-product.GetPrice(), false);
					Game.GetInventoryManager().GetToolManager().AddItem(product.GetId(), 1);
					// SendPurchase receives the price in its third argument for gold and in its
					// second for silver, with zero in the other slot.
					StatsManager.GetSingleton(false).SendPurchase(product.GetId(), 0, product.GetPrice());
					
					// Only gold purchases raise the tool-buying achievement counter.
					Game.GetGameCountersManager().IncreaseCounter("AC_BUY_N_TOOLS_ITEMS", 1);
					
					// The external stats event goes out only when that singleton exists and the
					// player is initialized, since the player id is read from the storage user
					// manager.
					if (XCODE.GetSingleton(false) && Game.StorageManager.PlayerInitialized())
					{
						XCODE.GetSingleton(false).SendPurchaseForBuxesStats((int)Game.StorageManager.GetUserManager().GetPlayerId(), product.GetId(), product.GetPrice(), product.GetMoneyType().ToString());
					}
				}
				else
				{
			        Bank.ShowBank();
				}
				
			}
            else if (product.GetMoneyType() == MoneyType.silver)
			{
				if (Game.GetPlayerStats().GetSilver() >= product.GetPrice())
				{	
					Game.GetPlayerStats().AddSilver(-product.GetPrice(), false);
					Game.GetInventoryManager().GetToolManager().AddItem(product.GetId(), 1);
					StatsManager.GetSingleton(false).SendPurchase(product.GetId(), product.GetPrice(), 0);
					
					if (XCODE.GetSingleton(false) && Game.StorageManager.PlayerInitialized())
					{
						XCODE.GetSingleton(false).SendPurchaseForCoinsStats((int)Game.StorageManager.GetUserManager().GetPlayerId(), product.GetId(), product.GetPrice(), product.GetMoneyType().ToString());
					}
				}
				else
				{
				    Bank.ShowBank();
				}
				
			}
			
		}
	}
}
