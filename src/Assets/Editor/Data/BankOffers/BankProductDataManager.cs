/*
 * reads <product> nodes into BankProductData records kept in XML order and lets callers pick the
 * packs of one money type. Each record keeps its values from construction on and exposes them
 * through getters.
 */
using System.Collections.Generic;
using System.Xml;

namespace Veltafen.DataResources
{
	// the local bank's money packs
	public class BankProductDataManager
	{
		private List<IBankProductData> products;

		public BankProductDataManager(List<IBankProductData> products)
		{
			this.products = products;
		}

		/// <summary>
		/// builds a new list on each call, in XML order; a money type with no products gives an
		/// empty list, not null
		/// </summary>
		public List<IBankProductData> GetProductsOfType(MoneyType type)
		{
			List<IBankProductData> result = new List<IBankProductData>();
			foreach (IBankProductData product in products)
			{
				if (product.GetMoneyType() == type)
				{
					result.Add(product);
				}
			}
			return result;
		}

		public static BankProductDataManager Read(XmlNode parent)
		{
			List<IBankProductData> products = new List<IBankProductData>();
			foreach (XmlNode node in parent.ChildNodes)
			{
				if (node.Name == "product")
				{
					// Enum.Parse is case-sensitive here and throws on a money or pack name the
					// enum lacks, and bool.Parse throws on anything but true or false in any
					// casing, so one bad node stops the whole read
					products.Add(new BankProductData(node.GetStringAttribute("id"), node.GetStringAttribute("store_id"),
						(MoneyType)System.Enum.Parse(typeof(MoneyType), node.GetStringAttribute("money")),
						(MoneyPackType)System.Enum.Parse(typeof(MoneyPackType), node.GetStringAttribute("pack")),
						node.GetIntAttribute("base_count"), node.GetIntAttribute("addition"), node.GetIntAttribute("real_price"),
						bool.Parse(node.GetStringAttribute("best_choice")), bool.Parse(node.GetStringAttribute("most_popular")),
						node.GetIntAttribute("stock_factor")));
				}
			}
			return new BankProductDataManager(products);
		}
	}

	/// <summary>
	/// one money pack as read from XML; store_id is kept apart from id and returned as is
	/// </summary>
	public class BankProductData : IBankProductData
	{
		private string id;
		private string storeId;
		private MoneyType moneyType;
		private MoneyPackType packType;
		private int baseCount;
		private int addition;
		private int realPrice;
		private bool bestChoice;
		private bool mostPopular;
		private int stockFactor;

		public BankProductData(string id, string storeId, MoneyType moneyType, MoneyPackType packType, int baseCount, int addition,
			int realPrice, bool bestChoice, bool mostPopular, int stockFactor)
		{
			this.id = id;
			this.storeId = storeId;
			this.moneyType = moneyType;
			this.packType = packType;
			this.baseCount = baseCount;
			this.addition = addition;
			this.realPrice = realPrice;
			this.bestChoice = bestChoice;
			this.mostPopular = mostPopular;
			this.stockFactor = stockFactor;
		}

		public string GetId() { return id; }
		public string GetStoreId() { return storeId; }
		public MoneyType GetMoneyType() { return moneyType; }
		public MoneyPackType GetPackType() { return packType; }
		public int GetBaseCount() { return baseCount; }
		public int GetAddition() { return addition; }
		/// <summary>
		/// the count the player gets, e.g. base_count 100 with addition 20 gives 120
		/// </summary>
		public int GetTotalCount() { return baseCount + addition; }
		public int GetRealPrice() { return realPrice; }
		public bool IsBestChoice() { return bestChoice; }
		public bool IsMostPopular() { return mostPopular; }

		// a stock multiplies the count by its factor
		public bool IsStock() { return stockFactor > 1; }
		/// <summary>
		/// only a factor above 1 counts as a stock, so 0 and 1 both mean a plain pack
		/// </summary>
		public int GetStockFactor() { return stockFactor; }
	}
}
