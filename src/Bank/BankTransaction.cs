/*
 * Applies a bank currency purchase. Each subclass credits the product's total count to the player
 * as gold or silver, then reports the payment to the stats manager with the product id and count.
 * The last argument of SendPayments is true on the gold path and false on the silver path. Callers
 * pick the subclass by money type and call Transaction once per purchase.
 */
using UnityEngine;
using Veltafen.DataResources;

namespace Veltafen
{
    public abstract class BankTransaction : ITransaction<IBaseMoneyProductData>
    {
        public abstract void Transaction(IBaseMoneyProductData product);
    }

    public class GoldBankTransaction : BankTransaction
    {
        public override void Transaction(IBaseMoneyProductData product)
        {
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
            }
            else
            {
                int count = 0;
                count = product.GetTotalCount();
                Debug.Log("NODD " + count);
                // The player is credited before the payment is reported.
                Game.GetPlayerStats().AddGold(count, false);
				Singleton<StatsManager>.GetSingleton().SendPayments(product.GetId(), count, true);
            }
        }
    }

    public class SilverBankTransaction : BankTransaction
    {
        public override void Transaction(IBaseMoneyProductData product)
        {
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
            }
            else
            {
                int count = 0;
                count = product.GetTotalCount();
                Debug.Log("NODD " + count);
                Game.GetPlayerStats().AddSilver(count, false);
				Singleton<StatsManager>.GetSingleton().SendPayments(product.GetId(), count, false);
            }
        }
    }
}
