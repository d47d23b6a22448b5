/*
 * Holds one collection: its id, localization key for the name, texture path, elements and rewards,
 * all as passed in by CollectionDataManager.Read. GetTexture hands the cached field to
 * Utils.LoadTexture by ref and returns what it holds afterward; GetName resolves the key on every
 * call.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Veltafen.DataResources
{
	public class CollectionData : ICollectionInfo
	{
		private string id;
		private string nameId;
		private string texturePath;
		private List<CollectionElementData> elements;
		private List<Reward> rewards;

		private Texture2D texture;

		public CollectionData(string id, string nameId, string texturePath, List<CollectionElementData> elements, List<Reward> rewards)
		{
			this.id = id;
			this.nameId = nameId;
			this.texturePath = texturePath;
			this.elements = elements;
			this.rewards = rewards;
		}

		public string GetId() { return id; }

		public string GetName() { return Localization.GetText(nameId); }

		public Texture2D GetTexture()
		{
			Utils.LoadTexture(ref texture, texturePath);
			return texture;
		}

		public CollectionInfoType GetInfoType() { return CollectionInfoType.Collection; }

		public List<CollectionElementData> GetCollectionElementDatas() { return elements; }

		// what charging the full collection gives
		public List<Reward> GetRewards() { return rewards; }
	}
}
