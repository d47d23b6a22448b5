/*
 * Holds one collectible element: its id, localization key for the name, a lazily cached texture
 * and the rooms where it can drop, each as a CollectionElementLocationInfo with a drop chance and
 * a minimum rank. GetLocationInfo scans that list and returns the first entry for a room id, so
 * later duplicates are never seen.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Veltafen.DataResources
{
	public class CollectionElementData : ICollectionInfo
	{
		private string id;
		private string nameId;
		private string texturePath;
		private List<CollectionElementLocationInfo> locations;

		private Texture2D texture;

		public CollectionElementData(string id, string nameId, string texturePath, List<CollectionElementLocationInfo> locations)
		{
			this.id = id;
			this.nameId = nameId;
			this.texturePath = texturePath;
			this.locations = locations;
		}

		public string GetId() { return id; }

		/// <summary>
		/// The name key is resolved through Localization on each call, not cached.
		/// </summary>
		public string GetName() { return Localization.GetText(nameId); }

		public Texture2D GetTexture()
		{
			Utils.LoadTexture(ref texture, texturePath);
			return texture;
		}

		public CollectionInfoType GetInfoType() { return CollectionInfoType.CollectionElement; }

		// where the element drops: chance and minimum room rank; null if it does not drop there
		public CollectionElementLocationInfo GetLocationInfo(int locationId)
		{
			foreach (CollectionElementLocationInfo info in locations)
			{
				if (info.GetLocationId() == locationId)
				{
					return info;
				}
			}
			return null;
		}

		/// <summary>
		/// Same scan as GetLocationInfo, reduced to whether an entry exists.
		/// </summary>
		public bool ExistLocationInfo(int locationId)
		{
			return GetLocationInfo(locationId) != null;
		}
	}

	/// <summary>
	/// Immutable per-room drop entry, built by CollectionDataManager.Read from a location node.
	/// </summary>
	public class CollectionElementLocationInfo
	{
		private int locationId;
		private float prob;
		private LocationRank minRank;

		public CollectionElementLocationInfo(int locationId, float prob, LocationRank minRank)
		{
			this.locationId = locationId;
			this.prob = prob;
			this.minRank = minRank;
		}

		public int GetLocationId() { return locationId; }

		// drop chance, percent
		public float GetProb() { return prob; }

		public LocationRank GetMinRank() { return minRank; }
	}
}
