/*
 * pairs a searchable object's id with a localization key, resolved on each GetText call, and reads
 * these pairs from <object> nodes
 */
using System.Collections.Generic;
using System.Xml;

namespace Veltafen.DataResources
{
	// the text shown in the search list for a searchable object
	public class SearchableInitData : ISearchableInitData
	{
		private string id;
		private string text;

		public SearchableInitData(string id, string text)
		{
			this.id = id;
			this.text = text;
		}

		public string GetId() { return id; }

		public string GetText() { return Localization.GetText(text); }

		// <object id text/>
		public static List<ISearchableInitData> Read(XmlNode parent)
		{
			// order follows the XML, other child names are skipped, and a repeated id yields two
			// entries
			List<ISearchableInitData> list = new List<ISearchableInitData>();
			foreach (XmlNode node in parent.ChildNodes)
			{
				if (node.Name == "object")
				{
					list.Add(new SearchableInitData(node.GetStringAttribute("id"), node.GetStringAttribute("text")));
				}
			}
			return list;
		}
	}
}
