/*
 * Builds one ToolData per "tool" child of the given node, reading every field from attributes and
 * skipping children with other names.
 */
using System.Collections.Generic;
using System.Xml;

namespace Veltafen.DataResources
{
	public class XmlToolReader : IXmlReader<ToolData> 
	{
		public List<ToolData> Read(XmlNode parent)
		{

			List<ToolData> list = new List<ToolData>();
			foreach (XmlNode node in parent.ChildNodes)
			{
				if (node.Name == "tool")
				{
					string id = node.Attributes["id"].Value;
					string name = node.Attributes["name"].Value;
					// effect must be an exact ToolEffect name; an unknown name makes Enum.Parse
					// throw and aborts the whole list.
					ToolEffect effect = (ToolEffect) System.Enum.Parse( 
						typeof(ToolEffect), node.Attributes["effect"].Value);
					string description = node.Attributes["description"].Value;
					int silver = int.Parse(node.Attributes["silver"].Value);
					int gold = int.Parse(node.Attributes["gold"].Value);
					string iconPath = node.Attributes["icon_path"].Value;
					string texture = node.Attributes["texture"].Value;
					ToolData tool = new ToolData(id, name, effect, description, 
					                             silver, gold, iconPath, texture);
					list.Add(tool);
				}
			}
			return list;
		}
	}
}
