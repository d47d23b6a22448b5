/*
 * Store and collection data for an item tied to a story collection: a localized name and
 * description, a silver-or-gold price and a texture, with no icon prefab. It reports
 * charge_story_collection_element to the store and ChargeStoryCollectionElement as its collection
 * info type.
 */
using UnityEngine;

namespace Veltafen.DataResources
{
	public class ChargeStoryCollectionElementData : DifferentData, ICollectionInfo
	{
		private string id;
		private string name;
		private string description;
		private int price;
		private string texturePath;
		
		private int silver;
		private int gold;
		
		private Texture2D texture;
		
		public ChargeStoryCollectionElementData (string id, string name, string description, int silver, int gold, string texturePath)
		{
			this.id = id;
			this.name = name;
			this.description = description;
			this.silver = silver;
			this.gold = gold;
			this.texturePath = texturePath;
		}
		
		#region implemented abstract members of DifferentData
		
		public override string GetId ()
		{
			return id;
		}
		
		public override string GetName ()
		{
			return Localization.GetText(name);
		}
		
		public override string GetDescription ()
		{
			return Localization.GetText(description);
		}
		
		/// <summary>
		/// Zero silver marks a gold item; any other silver value, negatives included, makes it a
		/// silver item.
		/// </summary>
		public override MoneyType GetMoneyType()
		{
			if(silver == 0)
			{
				return MoneyType.gold;
			}
			else
			{
				return MoneyType.silver;
			}
		}
		
		public override int GetPrice()
		{
			if(GetMoneyType() == MoneyType.silver)
			{
				return silver;
			}
			else
			{
				return gold;
			}
		}
		
		/// <summary>
		/// This item has no icon prefab, so callers get null and must handle it.
		/// </summary>
		public override GameObject GetIconPrefab ()
		{
			return null;
		}
		
		
		public override Texture2D GetTexture ()
		{
			// The field is passed by reference, so the texture that Utils.LoadTexture leaves there
			// is what gets returned.
			Utils.LoadTexture(ref texture, texturePath);
			return texture;
		}
		
		#endregion
		#region ICollectionInfo implementation
		
		public CollectionInfoType GetInfoType ()
		{
			return CollectionInfoType.ChargeStoryCollectionElement;
		}
		
		#endregion
		#region IStoreElementData implementation
		public override StoreDataType GetStoreDataType ()
		{
			return StoreDataType.charge_story_collection_element;
		}
		#endregion
	}
}
