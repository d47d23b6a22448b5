/*
 * Builds one IngredientData per "ingredient" child of the given node: Read filters the children
 * and ParseIngredientNode reads the attributes, turning the comma-separated drop_rooms text into a
 * list of room numbers.
 */
using System.Collections.Generic;
using System.Xml;

namespace Veltafen.DataResources
{
	public class XmlIngredientReader : IXmlReader<IngredientData> 
	{
		private IngredientData ParseIngredientNode(XmlNode node)
		{
			string id = node.GetStringAttribute("id");
			string name = node.GetStringAttribute("name");
			string description = node.GetStringAttribute("description");
			int silver = node.GetIntAttribute("silver");
			int gold = node.GetIntAttribute("gold");
			string iconPath = node.GetStringAttribute("icon_path");
			string texture = node.GetStringAttribute("texture");
			int dropProb = node.GetIntAttribute("drop_prob");
			
			List<int> dropRooms = new List<int>();
			
			string dropRoomStr = node.GetStringAttribute("drop_rooms");
			// Empty tokens are dropped, so "1,,3," yields [1, 3] and an empty string yields an
			// empty list; int.Parse accepts surrounding spaces, so "1, 2" also works, but any
			// non-number token throws.
			string[] tokens = dropRoomStr.Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);
			foreach (string str in tokens) {
				dropRooms.Add(int.Parse(str));
			}

			IngredientData ingredient = new IngredientData(id, name, description,
			                                               silver, gold, iconPath,
			                                               texture, dropProb, dropRooms);
			return ingredient;
		}

		public List<IngredientData> Read(XmlNode parent)
		{

			List<IngredientData> list = new List<IngredientData>();
			foreach (XmlNode node in parent.ChildNodes)
			{
				if (node.Name == "ingredient")
				{
					list.Add(ParseIngredientNode(node));
				}
			}
			return list;
		}
	}
}
