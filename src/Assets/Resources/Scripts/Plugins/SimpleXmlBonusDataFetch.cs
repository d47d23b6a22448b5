/*
 * Turns each "bonus" child of the given node into a BonusData, reading its fields from attributes
 * and an optional "formula" child whose "ingredient" children become a BonusFormula. Read drives
 * the pass and hands each formula node to ParseFormulaNode; children with other names are skipped.
 */
using System.Collections.Generic;
using System.Xml;
using System.Globalization;
using System;

namespace Veltafen.DataResources
{
	public class XmlBonusReader : IXmlReader<BonusData> 
	{
		public List<BonusData> Read(XmlNode parent)
		{
			List<BonusData> list = new List<BonusData>();
			foreach (XmlNode node in parent.ChildNodes)
			{
				if (node.Name == "bonus")
				{
					// A missing attribute makes the indexer return null, so .Value throws and the
					// whole read fails.
					string id = node.Attributes["id"].Value;
					string name = node.Attributes["name"].Value;
					BonusEffect effect = (BonusEffect) System.Enum.Parse( 
						typeof(BonusEffect), node.Attributes["effect"].Value);
					string description = node.Attributes["description"].Value;
					// Invariant culture keeps "2.5" parsing as 2.5 whatever the device's decimal
					// separator is.
					float time = float.Parse(node.Attributes["time"].Value, 
					                         System.Globalization.CultureInfo.InvariantCulture);
					int silver = int.Parse(node.Attributes["silver"].Value);
					int gold = int.Parse(node.Attributes["gold"].Value);
					string iconPath = node.Attributes["icon_path"].Value;
					string texture = node.Attributes["texture"].Value;

					// Stays null when the bonus has no formula child; if several exist, the last
					// one wins.
					BonusFormula formula = null;

					//parse formula if exists
					foreach (XmlNode subnode in node.ChildNodes) {
						if (subnode.Name == "formula")
						{
							formula = ParseFormulaNode(subnode);
						}
					}

					BonusData bonus = new BonusData(id, name, effect, description,
					                                time, silver, gold, iconPath, texture, formula);
				
					list.Add(bonus);
				}
			}
			return list;
		}

		private BonusFormula ParseFormulaNode(XmlNode node) 
		{
			List<BonusFormulaEntry> ingredientList = new List<BonusFormulaEntry>();

			foreach (XmlNode subNode in node.ChildNodes) 
			{
				if (subNode.Name == "ingredient")
				{
					string id = subNode.GetStringAttribute("id");
					int count = subNode.GetIntAttribute("count");
					ingredientList.Add(new BonusFormulaEntry(id, count));
				}
			}
			return new BonusFormula(ingredientList);

		}
		
	}
	
}
