/*
 * Builds store items from an XML TextAsset loaded through Resources. Read walks the children of
 * the document's first node and sends each dollars, coins or offer node to its parser. Each parser
 * appends one item to the shared list, so items keep document order. Other node names are skipped.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using Veltafen.DataResources;

namespace Veltafen
{
    public class XmlGameStoreDataReader
    {
        private static Dictionary<string, int> ss;

        public XmlGameStoreDataReader()
        {


        }
        public List<GameStoreItem> Read(string path)
        {
            XmlDocument doc = new XmlDocument();
            // With no resolver, external entities and DTDs are not fetched.
            doc.XmlResolver = null;
            // A missing resource gives null, and the as-cast then makes .text throw
            // NullReferenceException.
            string xmlString = (Resources.Load(path) as TextAsset).text;
            doc.LoadXml(xmlString);

            // The root element must be the first node; a leading declaration or comment would be
            // taken as the root.
            XmlNode root = doc.FirstChild;
            List<GameStoreItem> result = new List<GameStoreItem>();

            foreach (XmlNode node in root.ChildNodes)
            {
                if (node.Name == "dollars")
                {
                    AddDollarItemStore(node, result);
                }
                if (node.Name == "coins")
                {
                    AddCoinItemStore(node, result);
                }
                if (node.Name == "offer")
                {
                    AddOfferItemStore(node, result);
                }
            }
            return result;
        }

        /// <summary>
        /// Every attribute is required: a missing one makes .Value throw, and malformed numbers or
        /// booleans make Parse throw, which aborts the whole Read. bool.Parse accepts true or false
        /// in any letter case.
        /// </summary>
        public  void AddDollarItemStore(XmlNode node, List<GameStoreItem> result)
        {
            string id = node.Attributes["id"].Value;
            string storeId = node.Attributes["store_id"].Value;
            int baseCount = int.Parse(node.Attributes["base_count"].Value);
            int addition = int.Parse(node.Attributes["addition"].Value);
            string realPrice = node.Attributes["real_price"].Value;
            bool bc = bool.Parse(node.Attributes["best_choice"].Value);
            bool mp = bool.Parse(node.Attributes["most_popular"].Value);
            bool dc = bool.Parse(node.Attributes["discount"].Value);
            int bank_bonus = int.Parse(node.Attributes["bank_bonus"].Value);

            result.Add(new DollarStoreItem(id, storeId, baseCount, addition,
				realPrice, bc, mp, dc, bank_bonus ));
        }

        /// <summary>
        /// Same attributes and rules as AddDollarItemStore, but this builds a coin pack.
        /// </summary>
        public void AddCoinItemStore(XmlNode node, List<GameStoreItem> result)
        {
            string id = node.Attributes["id"].Value;
            string storeId = node.Attributes["store_id"].Value;
            int baseCount = int.Parse(node.Attributes["base_count"].Value);
            int addition = int.Parse(node.Attributes["addition"].Value);
            string realPrice = node.Attributes["real_price"].Value;
            bool bc = bool.Parse(node.Attributes["best_choice"].Value);
            bool mp = bool.Parse(node.Attributes["most_popular"].Value);
            bool dc = bool.Parse(node.Attributes["discount"].Value);
            int bank_bonus = int.Parse(node.Attributes["bank_bonus"].Value);

			result.Add(new CoinStoreItem(id, storeId, baseCount, addition,
				realPrice, bc, mp, dc, bank_bonus ));
        }

		public void AddOfferItemStore(XmlNode packNode, List<GameStoreItem> result)
		{
			string id = packNode.GetStringAttribute ("id");
			string name = packNode.GetStringAttribute ("name");
			string price = packNode.GetStringAttribute ("price");
			string store_id = packNode.GetStringAttribute ("store_id");
			string texture = packNode.GetStringAttribute ("texture");
			bool isReal = true;
			// isReal is read only on Amazon builds; in other builds every pack counts as real.
			if(CrSettings.EnableAmazonUnderBuild)
			{
				isReal = bool.Parse( packNode.GetStringAttribute ("isReal") );
			}

			List<OfferElement> offerElements = new List<OfferElement> ();
			// Only children named element are used; type is trimmed and lower-cased, so " Food "
			// matches food. Unknown types are logged and skipped, and the pack is still added.
			foreach (XmlNode node in packNode.ChildNodes) {
				if (node.Name != "element")
					continue;
				string elementId = node.GetStringAttribute ("id");
				string type = node.GetStringAttribute ("type");
				int value = node.GetIntAttribute ("count");
				switch (type.Trim ().ToLower ()) {
				case "tool":
					offerElements.Add (new Veltafen.DataResources.ToolOfferElement (elementId, value));
					break;
				case "food":
					offerElements.Add (new Veltafen.DataResources.FoodOfferElement (elementId, value));
					break;
				case "bonus":
					offerElements.Add (new Veltafen.DataResources.BonusOfferElement (elementId, value));
					break;
				default:
					Debug.LogError ("undefined offer type: " + type);
					break;
				}
			}
			GameStoreItem newItem = new OfferPackStoreItem (id, name, price, store_id, offerElements, texture, isReal);
			result.Add (newItem);
		}


	}
}
