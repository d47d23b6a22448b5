/*
 * Keeps a first-purchase flag in SaveManager. A stored 0, or no value yet, means first purchase;
 * SetNotFirstPurchase(true) stores 1 and false resets it.
 */
using UnityEngine;
using Veltafen;

public class LocalSaver {
	public static bool IsFirstPurchase() {
		int temp = SaveManager.GetInt("MAT_FIRST_PURCHASE", 0);
		if (temp == 0) {
			return true;
		} else {
			return false;
		}
	}
	public static void SetNotFirstPurchase(bool st) {
		if (st) {
			SaveManager.SetInt("MAT_FIRST_PURCHASE", 1);
		} else {
			SaveManager.SetInt("MAT_FIRST_PURCHASE", 0);
		}
	}

}
