/*
 * Builds one FoodData per "food" child of the given node, reading id, name, effect, description,
 * prices, icon path and texture from attributes and skipping other children.
 */
using System.Collections.Generic;
using System.Xml;

namespace Veltafen.DataResources
{
	public class XmlFoodReader : IXmlReader<FoodData> 
	{
		public List<FoodData> Read(XmlNode parent)
		{
			List<FoodData> list = new List<FoodData>();
			foreach (XmlNode node in parent.ChildNodes)
			{
				if (node.Name == "food")
				{
					string id = node.Attributes["id"].Value;
					string name = node.Attributes["name"].Value;
					// The effect attribute must match a FoodEffect name exactly; Enum.Parse throws
					// otherwise and the read stops.
					FoodEffect effect = (FoodEffect) System.Enum.Parse( 
						typeof(FoodEffect), node.Attributes["effect"].Value);
					string description = node.Attributes["description"].Value;
					int silver = int.Parse(node.Attributes["silver"].Value);
					int gold = int.Parse(node.Attributes["gold"].Value);
					string iconPath = node.Attributes["icon_path"].Value;
					string texture = node.Attributes["texture"].Value;
					// The argument order here puts silver and gold before description.
					FoodData food = new FoodData(id, name, effect, 
					                             silver, gold, description, 
					                             iconPath, texture);
					list.Add(food);
				}
			}
			return list;
		}
	}
}
