/*
 * Holds every collection read from XML and answers lookups by id over the collections and their
 * elements. Each lookup is a linear scan that returns the first match, so a duplicated id resolves
 * to the earliest entry in file order. Read is the entry point: it builds the collections from
 * XML, and the lookup and drop-query methods work from that list.
 */
using System.Collections.Generic;
using System.Xml;

namespace Veltafen.DataResources
{
	public class CollectionDataManager
	{
		private List<CollectionData> collections;

		public CollectionDataManager(List<CollectionData> collections)
		{
			this.collections = collections;
		}

		public List<CollectionData> GetCollections()
		{
			return collections;
		}

		public CollectionData GetCollectionData(string id)
		{
			foreach (CollectionData data in collections)
			{
				if (data.GetId() == id)
				{
					return data;
				}
			}
			return null;
		}

		/// <summary>
		/// Builds a new flat list on every call; GetCollectionElementData and the rank query rescan
		/// through it each time.
		/// </summary>
		public List<CollectionElementData> GetAllElements()
		{
			List<CollectionElementData> elements = new List<CollectionElementData>();
			foreach (CollectionData data in collections)
			{
				elements.AddRange(data.GetCollectionElementDatas());
			}
			return elements;
		}

		public CollectionElementData GetCollectionElementData(string id)
		{
			foreach (CollectionElementData element in GetAllElements())
			{
				if (element.GetId() == id)
				{
					return element;
				}
			}
			return null;
		}

		public CollectionData GetCollectionWhichOwnedElement(string elementId)
		{
			foreach (CollectionData data in collections)
			{
				foreach (CollectionElementData element in data.GetCollectionElementDatas())
				{
					if (element.GetId() == elementId)
					{
						return data;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Resolution order matters: a collection id wins over an element with the same id, and
		/// only ids known to neither fall through to ResUtils.
		/// </summary>
		public ICollectionInfo GetCollectionOrElement(string id)
		{
			CollectionData data = GetCollectionData(id);
			if (data != null)
			{
				return data;
			}
			// else a charge item, a story set's charge item or an ingredient
			ICollectionInfo element = GetCollectionElementData(id);
			return element != null ? element : ResUtils.GetCollectionInfo(id);
		}

		// the elements that can drop in this room at this rank
		public List<CollectionElementData> GetCollectionElementDatasForLocationAvailableOnRank(int locationId, LocationRank rank)
		{
			List<CollectionElementData> result = new List<CollectionElementData>();
			foreach (CollectionElementData element in GetAllElements())
			{
				CollectionElementLocationInfo info = element.GetLocationInfo(locationId);
				// Rank comparison follows the enum's order: an element whose min_rank equals the
				// given rank qualifies, a higher one does not; elements with no entry for the room
				// are skipped.
				if (info != null && info.GetMinRank() <= rank)
				{
					result.Add(element);
				}
			}
			return result;
		}

		// <collection id name texture> with <element id name texture> (each with <location id prob min_rank/>) and <rewards>
		public static CollectionDataManager Read(XmlNode parent)
		{
			List<CollectionData> collections = new List<CollectionData>();
			foreach (XmlNode node in parent.ChildNodes)
			{
				// Children other than collection are ignored, as are element children other than
				// location.
				if (node.Name != "collection")
					continue;
				List<CollectionElementData> elements = new List<CollectionElementData>();
				List<Reward> rewards = new List<Reward>();
				foreach (XmlNode child in node.ChildNodes)
				{
					if (child.Name == "element")
					{
						List<CollectionElementLocationInfo> locations = new List<CollectionElementLocationInfo>();
						foreach (XmlNode loc in child.ChildNodes)
						{
							if (loc.Name == "location")
							{
								// Enum.Parse is case-sensitive here and throws on a min_rank name
								// not in LocationRank, which ends the whole read.
								locations.Add(new CollectionElementLocationInfo(loc.GetIntAttribute("id"), loc.GetFloatAttribute("prob"),
									(LocationRank)System.Enum.Parse(typeof(LocationRank), loc.GetStringAttribute("min_rank"))));
							}
						}
						elements.Add(new CollectionElementData(child.GetStringAttribute("id"), child.GetStringAttribute("name"),
							child.GetStringAttribute("texture"), locations));
					}
					else if (child.Name == "rewards")
					{
						// A collection without a rewards node keeps an empty list; with several,
						// the last one read replaces the earlier ones.
						rewards = new RewardsReader().Read(child);
					}
				}
				collections.Add(new CollectionData(node.GetStringAttribute("id"), node.GetStringAttribute("name"),
					node.GetStringAttribute("texture"), elements, rewards));
			}
			return new CollectionDataManager(collections);
		}
	}
}
