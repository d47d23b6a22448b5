/*
 * Parses the "objective" child nodes of an XML node into objective data, converting the type
 * attribute into an ObjectiveType value.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using Veltafen.Quests;

namespace Veltafen.DataResources
{
	public class ObjectiveDataReader {

		public ObjectiveDataReader() 
		{

		}

		public List<ObjectiveData> Read(XmlNode parent)
		{
			List<ObjectiveData> returnData = new List<ObjectiveData>();

			foreach (XmlNode node in parent.ChildNodes)
			{
				if (node.Name == "objective")
				{
					// Enum.Parse here is case-sensitive and throws ArgumentException when the
					// value names no ObjectiveType member.
					ObjectiveType type = (ObjectiveType) System.Enum.Parse( typeof( ObjectiveType ), node.Attributes["type"].Value );
					string rewardText = string.Empty;

					// The last "reward_text" child wins; without one the reward text stays empty.
					foreach (XmlNode childNode in node.ChildNodes)
					{
						if (childNode.Name == "reward_text")
						{
							rewardText = childNode.InnerText;
						}
					}

					// id, name, texture and element_id are all required; a missing one throws.
					returnData.Add( new ObjectiveData ( node.Attributes["id"].Value, node.Attributes["name"].Value, node.Attributes["texture"].Value, node.Attributes["element_id"].Value, type, rewardText ) );
				}
			}

			return returnData;
		}
	}
}
