/*
 * Exposes two read-only static debug switches, both fixed at false, for discount timing and
 * bank-bonus timing.
 */
using UnityEngine;

public class GameStoreSettings : MonoBehaviour {

    #region DEBUG

    static bool debugDiscountTime = false;
    public static bool DebugDiscountTime
    {
        get { return debugDiscountTime; }
    }

    static bool debugBankBonusTime = false;
    public static bool DebugBankBonusTime
    {
        get { return debugBankBonusTime; }
    }

    #endregion
}
