/*
 * Charges the player in gold or silver to fetch a new set of random users. Transaction checks the
 * balance in the chosen currency before showing anything; if the balance is too low, the bank
 * opens instead of the dialog. On confirm, the price is deducted, a wait object is spawned with a
 * RandomUsersReceivedHandler that marks the reply as success or failure, the request is sent, and
 * the purchase is reported to stats. The two branches differ only in the balance they use and in
 * which amount argument carries the price.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Veltafen.DataResources;
using Veltafen.Data;

namespace Veltafen
{
	public class ReloadPlayersTransaction : ITransaction<ReloadPlayersTransaction.ShopInitData>
	{
        /// <summary>
        /// Price is counted in the given MoneyType. A MoneyType other than gold or silver matches
        /// neither branch, so Transaction does nothing.
        /// </summary>
        public class ShopInitData
        { 
            public int Price { get; set; }
            public MoneyType MoneyType { get; set;}
        }

		public void Transaction (ReloadPlayersTransaction.ShopInitData product)
		{
            if (product.MoneyType == MoneyType.gold)
            {
                // The balance is compared when the dialog opens. The confirm action deducts the
                // price without comparing again. A balance equal to the price is enough.
                if (Game.GetPlayerStats().GetGold() >= product.Price)
                {
                    Action<object> action = delegate(object t) {
                        Game.GetPlayerStats().AddGold(-product.Price);

                        GameObject go = (GameObject)UnityEngine.Object.Instantiate(PrefabsHolder.GetWaitOperationObjectPrefab(), new Vector3(0, 0, -200f), Quaternion.identity);
                        WaitOperationObject op = go.GetComponent<WaitOperationObject>();

                        // Registered before RequestNewRandomUsers so the reply has a listener. The
                        // received list itself is not used here.
                        go.AddComponent<RandomUsersReceivedHandler>().RegisterAction((List<UserData> lst) =>
                        {
                            op.OnSuccess();
                        },
                        () =>
                        {
                            op.OnFail();
                        });

                        // No callbacks are passed, so nothing in this class runs when the wait
                        // ends.
                        op.Init(null, null, null);

                        NetworkSystem.Instance.RequestNewRandomUsers();
                        
                        // Statistics
                        Singleton<StatsManager>.GetSingleton().SendPurchase("RELOADP", 0, product.Price);

                    };
                    ConfirmDialog.InitData data = new ConfirmDialog.InitData()
                    {
                        DialogTitle = Localization.GetText("reload_players_text"),
                        DialogText = Localization.GetText("do_you_want_reload_players"),
                        PositiveAction = action,
                        NegativeAction = null,
                        DialogImage = null,
                        DialogType = ConfirmDialog.DialogType.Reload
                    };
                    ConfirmDialog.ShowDialog(data);
                    
                }
                else
                {
                    // Too little gold opens the bank directly, with no confirmation dialog.
                    Bank.ShowBank();
                }
            }
            else if (product.MoneyType == MoneyType.silver)
            {
                if (Game.GetPlayerStats().GetSilver() >= product.Price)
                {
                    Action<object> action = delegate(object t)
                    {
                        // Same flow as the gold branch. In the stats call the price goes in the
                        // second amount argument here and in the third for gold, the same order
                        // StoreToolElementTransaction uses.
                        Game.GetPlayerStats().AddSilver(-product.Price);
                        GameObject go = (GameObject)UnityEngine.Object.Instantiate(PrefabsHolder.GetWaitOperationObjectPrefab(), new Vector3(0, 0, -200f), Quaternion.identity);
                        WaitOperationObject op = go.GetComponent<WaitOperationObject>();

                        go.AddComponent<RandomUsersReceivedHandler>().RegisterAction((List<UserData> lst) =>
                        {
                            op.OnSuccess();
                        },
                        () =>
                        {
                            op.OnFail();
                        });

                        op.Init(null, null, null);

                        NetworkSystem.Instance.RequestNewRandomUsers();
                        
                        // Statistics
                        Singleton<StatsManager>.GetSingleton().SendPurchase("RELOADP" , product.Price , 0);
                    };
                    ConfirmDialog.InitData data = new ConfirmDialog.InitData()
                    {
                        DialogTitle = Localization.GetText("reload_players_text"),
                        DialogText = Localization.GetText("do_you_want_reload_players"),
                        PositiveAction = action,
                        NegativeAction = null,
                        DialogImage = null,
                        DialogType = ConfirmDialog.DialogType.Reload
                    };
                    ConfirmDialog.ShowDialog(data);
                    
                }
                else
                {
                    Bank.ShowBank();
                }
            }
            
		}
	}
}
