/*
 * Holds the mixed DifferentData list and filters it by store data type, returning new lists for
 * charge, weapon and story-collection entries; AddList merges in more data.
 */
using System.Collections.Generic;

namespace Veltafen.DataResources
{
	public class DifferentResourceManager 
	{
		// differents list contains all data
		List<DifferentData> diffs;



		public DifferentResourceManager(List<DifferentData> diffs)
		{
			this.diffs = diffs;
		}

		public DifferentData GetData (string id)
		{
			// Linear scan; the first entry with the id wins and null means no match.
			foreach(DifferentData diff in diffs) 
			{
				if (diff.GetId() == id)
				{
					return diff;
				}	
			}
			return null;
		}

		public List<DifferentData> GetDiffs()
		{
			return diffs;
		}

		public List<DifferentData> GetChargeableObjects()
		{
			List<DifferentData> list = new List<DifferentData>();
			foreach(DifferentData diff in diffs) 
			{
				if (diff.GetStoreDataType() == StoreDataType.charge_element)
				{
						list.Add(diff);
				}	
			}

			return list;
		}

		public List<WeaponData> GetWeaponObjects()
		{
			List<WeaponData> list = new List<WeaponData>();
			foreach(DifferentData diff in diffs) 
			{
				if (diff.GetStoreDataType() == StoreDataType.weapon)
				{
					// The cast assumes every entry typed as weapon is a WeaponData; anything else
					// throws InvalidCastException.
					list.Add((WeaponData)diff);
				}	
			}
			return list;
		}

		public List<DifferentData> GetStoryChargeableObjects()
		{
			List<DifferentData> list = new List<DifferentData>();
			foreach(DifferentData diff in diffs) 
			{
				if (diff.GetStoreDataType() == StoreDataType.charge_story_collection_element)
				{
					list.Add(diff);
				}	
			}
			
			return list;
		}

		public void AddList(List<DifferentData> d)
		{
			// Lets the manager start from a null list; a null d still throws in AddRange.
			if (diffs == null)
			{
			  diffs = new List<DifferentData>();
			}
			diffs.AddRange(d);
		}
	}
}
