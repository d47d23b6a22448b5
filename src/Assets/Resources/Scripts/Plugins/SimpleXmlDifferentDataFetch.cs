/*
 * Reads store items of one kind, picked by the node name given to the constructor, into a
 * DifferentData list. "weapon" builds WeaponData from weapon children, "item" builds
 * ChargeElementData from item children, and "citem" hands parsing to
 * XmlChargeStoryCollectionElementDataReader and converts its result. Any other name makes Read
 * return null instead of a list, so callers must check for it.
 */
using System.Collections.Generic;
using System.Xml;
using System.Globalization;
using System;

namespace Veltafen.DataResources
{
	public class XmlDifferentReader : IXmlReader<DifferentData> 
	{
		/// <summary>
		/// Selects the parsing branch in Read and, for weapon and item, is also the child element
		/// name to match.
		/// </summary>
		private string nodeName;

		public XmlDifferentReader(string nodeName)
		{
			this.nodeName = nodeName;
		}

		public List<DifferentData> Read(XmlNode parent)
		{
			List<DifferentData> list = new List<DifferentData>();

			if (nodeName == "weapon")
			{
				foreach (XmlNode node in parent.ChildNodes)
				{
						if (node.Name == nodeName)
						{
							string id = node.Attributes["id"].Value;
							string name = node.Attributes["name"].Value;
							string description = node.Attributes["description"].Value;
							// Enum.Parse is case sensitive and throws on a name that WeaponEffect
							// does not define.
							WeaponEffect effect = (WeaponEffect) System.Enum.Parse(typeof(WeaponEffect), node.Attributes["effect"].Value);
							int silver = int.Parse(node.Attributes["silver"].Value);
							int gold = int.Parse(node.Attributes["gold"].Value);
							string iconPath = node.Attributes["icon_path"].Value;
							string invitation = node.Attributes["invitation"].Value;
							string texture = node.Attributes["texture"].Value;
							float prob = float.Parse(node.Attributes["prob"].Value, System.Globalization.CultureInfo.InvariantCulture);

							WeaponData weapon = new WeaponData (id, name, description, effect, silver, gold, iconPath, invitation, texture, prob);
							list.Add(weapon);
						}
				}
				return list;
			}
			else if (nodeName=="citem")
			{
				XmlChargeStoryCollectionElementDataReader reader = new XmlChargeStoryCollectionElementDataReader();
				// The delegated reader chooses which children to take; nodeName plays no part on
				// this path.
				List<ChargeStoryCollectionElementData> item = reader.Read(parent); 

				List<DifferentData> list1 = item.ToType<ChargeStoryCollectionElementData, DifferentData>();
				return list1;
				

			}
			else if (nodeName == "item")
			{
				foreach (XmlNode node in parent.ChildNodes)
				{
					if (node.Name == nodeName)
					{
						string id = node.Attributes["id"].Value;
						string name = node.Attributes["name"].Value;
						string description = node.Attributes["description"].Value;
						string effect = node.Attributes["effect"].Value;
						int silver = int.Parse(node.Attributes["silver"].Value);
						int gold = int.Parse(node.Attributes["gold"].Value);
						string iconPath = node.Attributes["icon_path"].Value;
						string texture = node.Attributes["texture"].Value;
						float prob = float.Parse(node.Attributes["prob"].Value, System.Globalization.CultureInfo.InvariantCulture);

						// Same attributes and constructor call as XmlChargeElementDataReader, but
						// the records go into the DifferentData list.
						ChargeElementData charge = new ChargeElementData(id, name, effect, description, silver, gold, iconPath, texture, prob);
						list.Add(charge);
					}
				}
				return list;
			}
			return null;
		}
	}
}
