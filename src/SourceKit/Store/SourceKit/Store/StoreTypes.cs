/*
 * Declares the store systems a build can choose from, the two outcomes of a purchase, and whether
 * a product is used up or kept. It also defines the read-only shape of a store item and the
 * contract for a store system that can sell the full version. StoreUpdater overrides RefreshData
 * with an empty body.
 */
using System;
using MIVIZA.Common;

namespace MIVIZA.Store
{
	public enum STORE_SYSTEM
	{
		NONE,
		FORTUMO,
		MARKER_METRO,
		NATIVE_AMAZON,
		OPEN_IAB,
		SOOMLA,
		WP8_TRIAL
	}

	public enum STATUS_TRANZ
	{
		SUCCESS,
		FAIL
	}

	public enum TypePurchare
	{
		Consumable,
		NonConsumable
	}

	public interface IStoreItem
	{
		string ProductGameID { get; }
		string Price { get; }
		string CurrencyType { get; }
		int Amount { get; }
	}

	/// <summary>
	/// Система магазина, которая умеет продавать полную версию приложения
	/// </summary>
	public interface ITrialSystem
	{
		bool IsTrial { get; }
		void buyFull(Action<bool> successCallback);
	}

	public class StoreUpdater : AbstractUpdater
	{
		protected override void RefreshData()
		{
		}
	}
}
