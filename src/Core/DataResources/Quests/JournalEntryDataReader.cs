/*
 * Parses the "entry" child nodes of an XML node into journal entry data objects, one per entry.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;

namespace Veltafen.DataResources
{
	public class JournalEntryDataReader {

		public JournalEntryDataReader() 
		{

		}

		/// <summary>
		/// Only direct children named "entry" are read; any other node is skipped.
		/// </summary>
		public List<JournalEntryData> Read(XmlNode parent)
		{
			List<JournalEntryData> returnData = new List<JournalEntryData>();

			foreach (XmlNode node in parent.ChildNodes)
			{
				if (node.Name == "entry")
				{
					string id = node.Attributes["id"].Value;
					string name = node.Attributes["name"].Value;
					string texture = node.Attributes["texture"].Value;
					int page = int.Parse( node.Attributes["page"].Value );
					string text = string.Empty;

					// If several "text" children exist, the last one wins; with none the text
					// stays empty.
					foreach (XmlNode childNode in node.ChildNodes)
					{
						if (childNode.Name == "text")
						{
							text = childNode.InnerText;
						}
					}

					returnData.Add( new JournalEntryData ( id, name, texture, text, page ) );
				}
			}

			return returnData;
		}
	}
}
