/*
 * reads <entry> nodes with their <record> children into MSJournalEntryData objects and finds an
 * entry by id
 */
using System.Collections.Generic;
using System.Xml;

namespace Veltafen.DataResources
{
	public class MSJournalResourceManager
	{
		private List<MSJournalEntryData> entries;

		public MSJournalResourceManager(List<MSJournalEntryData> entries)
		{
			this.entries = entries;
		}

		public MSJournalEntryData GetEntry(string id)
		{
			// first entry with an equal id wins, compared ordinally and case-sensitively; null
			// when none matches
			foreach (MSJournalEntryData entry in entries)
			{
				if (entry.GetId() == id)
				{
					return entry;
				}
			}
			return null;
		}

		// <entry id name> with <record id text texture/>
		public static MSJournalResourceManager Read(XmlNode parent)
		{
			List<MSJournalEntryData> entries = new List<MSJournalEntryData>();
			foreach (XmlNode node in parent.ChildNodes)
			{
				if (node.Name != "entry")
					continue;
				// children other than <record> are skipped, and an entry without records gets an
				// empty list, so GetRecord on it returns null
				List<MSRecordData> records = new List<MSRecordData>();
				foreach (XmlNode child in node.ChildNodes)
				{
					if (child.Name == "record")
					{
						records.Add(new MSRecordData(child.GetStringAttribute("id"), child.GetStringAttribute("text"), child.GetStringAttribute("texture")));
					}
				}
				entries.Add(new MSJournalEntryData(node.GetStringAttribute("id"), node.GetStringAttribute("name"), records));
			}
			return new MSJournalResourceManager(entries);
		}
	}
}
