/*
 * Abstract base for store items: it keeps an item's id, type, store id, price text and amount,
 * while each subclass supplies Give to deliver the item. Refresh overwrites price and amount in
 * place, and optionally the currency type. getPriceValue turns the stored price text into a number
 * when it is needed.
 */
using UnityEngine;
using Veltafen.DataResources;

public abstract class GameStoreItem {

	private bool isReal;
    private string id;
    protected string price;
    protected int amount;
	private string storeId;
	private GameStoreItemType type;
	// Определяет можно ли купить данный товар или нет
	private bool activePurchares;
    public abstract void Give ();
	protected string currencyType = string.Empty;

    /// <summary>
    /// isReal defaults to true, and every new item starts purchasable.
    /// </summary>
    public GameStoreItem (string id, GameStoreItemType type, string storeId, string price, int amount, bool isReal=true) {
		this.id = id;
		this.type = type;
		this.storeId = storeId;
        this.price = price;
        this.amount = amount;
		this.isReal = isReal;
		activePurchares = true;
    }


	public bool ActivePurchares
	{
		get{ return activePurchares; }
		set { activePurchares = value; }
	}


	public void Refresh(string price, int amount)
	{
		this.price = price;
		this.amount = amount;
	}

	/// <summary>
	/// Unlike the two-argument overload, this one also replaces currencyType; otherwise it keeps
	/// its initial value.
	/// </summary>
	public void Refresh (string price, int amount, string currencyType)
	{
		this.price = price;
		this.currencyType = currencyType;
		this.amount = amount;
	}
	
	public virtual void StockRefresh(StockData data)
	{

	}

	public bool getReal()
	{
		return isReal;
	}

	public string getCurrencyType ()
	{
		return currencyType;
	}

	public GameStoreItemType getType()
	{
		return type;
	}

    public string getID () {
        return id;
    }

	public string getStoreID()
	{
		return storeId;
	}

    /// <summary>
    /// Invariant culture makes "1.99" parse as 1.99 on any device locale; price text that is not a
    /// number throws FormatException.
    /// </summary>
    public float getPriceValue () {
        return float.Parse (price, System.Globalization.CultureInfo.InvariantCulture);
    }

    public string getPrice () {
        return price;
    }

    public float getAmount () {
        return amount;
    }

}
