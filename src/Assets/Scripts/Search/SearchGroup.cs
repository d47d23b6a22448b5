/*
 * Holds one set of searchable objects in the scene. The search manager reads the objects from it,
 * draws a random subset sized by the location rank, and asks it to activate objects by id as the
 * search advances.
 */
using UnityEngine;
using System.Collections.Generic;
using Veltafen.DataResources;
using System.Linq;

namespace Veltafen
{
    [AddComponentMenu("Search/Search Group")]
    public class SearchGroup : MonoBehaviour 
	{
		public SearchableObject[] searchableObjects;
		
		public List<ISearchable> GetSearchableList()
		{
			List<ISearchable> searchableList = new List<ISearchable>();
			
			foreach (SearchableObject so in this.searchableObjects)
			{
				searchableList.Add(so);
			}
			
			return searchableList;
		}
		
		/// <summary>
		/// Activates every non-null object with a matching id, so objects sharing an id are all
		/// activated.
		/// </summary>
		public void ActivateSearchableObject(string elementId)
		{
			foreach (SearchableObject so in this.searchableObjects)
			{
				if (so != null)
				{
					if (so.GetId() == elementId)
					{
						so.Activate();
					}
				}
			}
		}
		
		public SearchableObject[] GetSearchableObjects(LocationRank rank)
		{
		    int count = Res.GetGamePlayResourceManager().GetGroupCount(rank);
			
			// The subset size comes from the gameplay resources for this rank, and the subset is
			// drawn from all objects in the group.
			SearchableObject[] selectedElements = searchableObjects.SelectRandomSubarray(count);
			
			List<string> selectedIds = selectedElements.Select(sa => sa.GetId()).ToList();
			
			for (int i = 0; i < this.searchableObjects.Length; i++)
			{
				// Unchosen objects keep their GameObject but lose their input handler, collider
				// and SearchableObject component, so they stay visible but cannot be tapped or
				// found. Because matching is by id, an object sharing an id with a chosen one is
				// kept too.
				if (selectedIds.Contains(this.searchableObjects[i].GetId()) == false)
				{
					Destroy(this.searchableObjects[i].GetComponent<InputHandler>());	
					
					Destroy(this.searchableObjects[i].GetComponent<BoxCollider>());
					
					GameObject obj = this.searchableObjects[i].gameObject;
					
					Destroy(obj.GetComponent<SearchableObject>());
				}
			}
			
			return selectedElements;
		}
		
		public SearchableObject[] GetAllSearchableObjects()
		{
			// Returns the serialized array itself; the tutorial start uses it to search every
			// object.
			return this.searchableObjects;
		}
	}
}
