/*
 * Builds owner data from each "owner" child node, taking an id, a name and two texture paths.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;

namespace Veltafen.DataResources
{
	public class OwnerDataReader {

		public OwnerDataReader() 
		{

		}

		public List<OwnerData> Read(XmlNode parent)
		{
			List<OwnerData> returnData = new List<OwnerData>();

			foreach (XmlNode node in parent.ChildNodes)
			{
				if (node.Name == "owner")
				{
					// All four attributes are required; a missing one throws.
					returnData.Add( new OwnerData( node.Attributes["id"].Value, node.Attributes["name"].Value, node.Attributes["texture_normal"].Value, node.Attributes["texture_nightmare"].Value ));
				}
			}

			return returnData;
		}
	}
}
