/*
 * Looks up story collections and their elements by collection id, chapter or element id. Each
 * lookup scans the list in order and returns the first match, or null when there is none.
 */
using System.Collections.Generic;

namespace Veltafen.DataResources
{
	public class StoryCollectionResourceManager
	{
		private List<StoryCollectionData> collections;
		
		public StoryCollectionResourceManager (List<StoryCollectionData> collections)
		{
			this.collections = collections;
		}
		
		public StoryCollectionData GetCollection(System.String id)
		{
			foreach(StoryCollectionData data in collections)
			{
				if(data.GetId() == id)
				{
					return data;
				}
			}
			
			return null;
		}
		
		/// <summary>
		/// Searches every collection's elements in turn, so if two collections share an element id,
		/// the element from the earlier collection is returned.
		/// </summary>
		public StoryCollectionElementData GetElement(System.String id)
		{
			foreach(StoryCollectionData col in collections)
			{
				foreach(StoryCollectionElementData data in col.GetElements())
				{
					if(data.GetId() == id)
					{
						return data;
					}
				}
			}
			
			return null;
		}
		
		public StoryCollectionData GetCollectionForChapter(int chapter)
		{
			foreach(StoryCollectionData data in collections)
			{
				if(data.GetChapter() == chapter)
				{
					return data;
				}
			}
			
			return null;
		}
		/// <summary>
		/// Returns the stored list itself, not a copy.
		/// </summary>
		public List<StoryCollectionData> GetAllCollections() { return this.collections; }
		public StoryCollectionData GetCollectionForElement (string elementId)
		{
			foreach( StoryCollectionData col in collections)
				foreach(StoryCollectionElementData data in col.GetElements())
			{
					if ( data.GetId() == elementId )
						return col;
			}
			return null;
		}
		public List<StoryCollectionElementData> GetAllElements ()
		{
			// Builds a new flat list on each call; its entries are the same element objects the
			// collections hold.
			List<StoryCollectionElementData> elements = new List<StoryCollectionElementData>();
			
			foreach(StoryCollectionData col in collections)
			{
				elements.AddRange(col.GetElements());
			}
			
			return elements;
		}
	}
}
