/*
 * Reads each "citem" child of the given node into a ChargeStoryCollectionElementData, keeping
 * document order and ignoring other children. A missing attribute makes the indexer return null,
 * so the Value access throws. A non-numeric silver or gold value makes int.Parse throw. Either
 * failure ends the read.
 */
using System.Collections.Generic;
using System.Xml;
namespace Veltafen.DataResources
{
	public class XmlChargeStoryCollectionElementDataReader : IXmlReader<ChargeStoryCollectionElementData>
	{
		public XmlChargeStoryCollectionElementDataReader ()
		{
		}
		
		#region IXmlReader implementation
		public List<ChargeStoryCollectionElementData> Read (System.Xml.XmlNode parent)
		{
			List<ChargeStoryCollectionElementData> storyElements = new List<ChargeStoryCollectionElementData>();

			foreach(XmlNode xmlNode in parent.ChildNodes)
			{
				if(xmlNode.Name == "citem")
				{
					string id = xmlNode.Attributes["id"].Value;
					string name = xmlNode.Attributes["name"].Value;
					string description  = xmlNode.Attributes["description"].Value;
					int silver = int.Parse((xmlNode.Attributes["silver"].Value));
					int gold = int.Parse((xmlNode.Attributes["gold"].Value));
					string texturePath = xmlNode.Attributes["texture"].Value;
					storyElements.Add(new ChargeStoryCollectionElementData(id, name, description, silver, gold, texturePath));
				}
			}
			return storyElements;
		}
		#endregion
	}
}
