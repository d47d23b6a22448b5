/*
 * Input to StockRefresh; bankBonus -1 keeps each item's configured bonus.
 */
using UnityEngine;

public class StockData {

	public bool isBonus;
	public bool isDiscount;
	public int bankBonus;

}
