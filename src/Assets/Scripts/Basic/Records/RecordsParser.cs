/*
 * Turns the direct child elements named record of a given XML node into RecordData objects,
 * reading user id, name, location id, avatar and count from attributes. Other child nodes are
 * skipped, and an empty list is returned when none match.
 */
using System.Collections.Generic;
using System.Xml;

namespace Veltafen.Data
{
	public class RecordsParser
	{
		public List<RecordData> Read(XmlNode parent)
		{
			List<RecordData> records = new List<RecordData>();
			foreach (XmlNode node in parent.ChildNodes)
			{
				if (node.Name == "record")
				{
					// A missing attribute makes the indexer return null so .Value throws, and
					// non-numeric text makes Parse throw; either aborts the whole read.
					long userID = long.Parse(node.Attributes["user_id"].Value);
					string userName = node.Attributes["user_name"].Value;
					int locationID = int.Parse(node.Attributes["location_id"].Value);
					int userAvatar = int.Parse(node.Attributes["avatar"].Value);
					int count = int.Parse(node.Attributes["count"].Value);
					records.Add(new RecordData(userID, userName, locationID, userAvatar, count));
				}
			}
			return records;
		}
	}
}
