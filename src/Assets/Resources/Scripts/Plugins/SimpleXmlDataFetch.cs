/*
 * Builds one ChargeElementData per "item" child of the given node, taking every field from
 * required attributes; children with other names are ignored.
 */
using System.Collections.Generic;
using System.Xml;

namespace Veltafen.DataResources
{
	public class XmlChargeElementDataReader : IXmlReader<ChargeElementData> 
	{
		public List<ChargeElementData> Read(XmlNode parent)
		{
			List<ChargeElementData> list = new List<ChargeElementData>();
			foreach (XmlNode node in parent.ChildNodes)
			{
				if (node.Name == "item")
				{
					string id = node.Attributes["id"].Value;
					string name = node.Attributes["name"].Value;
					string effect = node.Attributes["effect"].Value;
					string description = node.Attributes["description"].Value;
					int silver = int.Parse(node.Attributes["silver"].Value);
					int gold = int.Parse(node.Attributes["gold"].Value);
					string iconPath = node.Attributes["icon_path"].Value;
					string texture = node.Attributes["texture"].Value;
					// prob is parsed with invariant culture, so "0.25" gives 0.25 on any locale,
					// while silver and gold use int.Parse with the current culture.
					float prob = float.Parse(node.Attributes["prob"].Value, System.Globalization.CultureInfo.InvariantCulture);
					
					list.Add(new ChargeElementData(id, name, effect, description, silver, gold, iconPath, texture, prob));

				}
			}
			return list;
		}
	}
}
