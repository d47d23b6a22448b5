/*
 * Builds store products from the store XML saved under Utils.storeXmlKey. getProductNodes parses
 * that text again on every call and keeps the top-level product nodes whose system attribute
 * equals the enum's name, for example "FORTUMO". addProducts turns each kept node into a
 * StoreProduct and adds it to the given storage.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using MIVIZA.Common;

namespace MIVIZA.Store
{
	/// <summary>
	/// Товар магазина из xml магазина (store_data, хранится в кэше под ключом Utils.storeXmlKey)
	/// </summary>
	public class StoreProduct : StoreItem
	{
		public StoreProduct(STORE_SYSTEM managerID, XmlNode node) : base(managerID)
		{
			ProductGameID = node.Attributes["game_id"].Value;
			ProductStoreID = node.Attributes["store_id"].Value;
			Price = node.Attributes["price"].Value;
			ProductDescription = node.Attributes["description"].Value;
			Amount = int.Parse(node.Attributes["amount"].Value);
			// The type attribute must spell Consumable or NonConsumable exactly; any other text
			// makes Enum.Parse throw, just as a non-numeric amount makes int.Parse throw.
			Type = (TypePurchare)Enum.Parse(typeof(TypePurchare), node.Attributes["type"].Value);
		}

		/// <summary>
		/// Товары системы магазина: узлы product с system = имя системы
		/// </summary>
		public static List<XmlNode> getProductNodes(STORE_SYSTEM system)
		{
			XmlDocument doc = new XmlDocument();
			// With no resolver, external DTDs or entities named in the text are not fetched while
			// loading.
			doc.XmlResolver = null;
			doc.LoadXml(SaveManager.getKey(Utils.storeXmlKey));

			List<XmlNode> result = new List<XmlNode>();
			foreach (XmlNode node in doc.DocumentElement.ChildNodes)
			{
				// Each top-level product node needs a system attribute, or reading its Value
				// throws.
				if (node.Name == "product" && node.Attributes["system"].Value == system.ToString())
				{
					result.Add(node);
				}
			}
			return result;
		}

		public static void addProducts(StoreStorage storage, STORE_SYSTEM system)
		{
			foreach (XmlNode node in getProductNodes(system))
			{
				storage.addProduct(new StoreProduct(system, node));
			}
		}
	}
}
