/*
 * Ingredient data used by both the store and the collection views: a localized name and
 * description, a silver-or-gold price, a texture, no icon prefab, and drop settings kept as given
 * (an integer probability and a list of room numbers). It reports ingredient as its store,
 * collection and inventory type.
 */
using UnityEngine;
using System.Collections.Generic;


namespace Veltafen.DataResources
{
	public class IngredientData : ICollectionInfo , IStoreElementData
	{
		private string id;
		private string name;
		private string description;
		private int silverPrice;
		private int goldPrice;
	
		private string iconPath;
		private string texturePath;
	
		private int dropProbability;
		private List<int> dropRooms;
	
		private Texture2D texture;
		
		public IngredientData (string id, string name, string description, int silverPrice, int goldPrice, string iconPath, string texturePath, int dropProbability, List<int> dropRooms)
		{
			this.id = id;
			this.name = name;
			this.description = description;
			this.silverPrice = silverPrice;
			this.goldPrice = goldPrice;
			this.iconPath = iconPath;
			this.texturePath = texturePath;
			this.dropProbability = dropProbability;
			this.dropRooms = dropRooms;
		}
		#region IStoreElementData Members

		public string GetId()
		{
			return this.id;
		}

		public string GetName()
		{
			return Localization.GetText(name);
		}

		public string GetDescription()
		{
			return Localization.GetText(this.description);
		}
		public MoneyType GetMoneyType()
		{
			if(silverPrice == 0)
			{
				return MoneyType.gold;
			}
			else
			{
				return MoneyType.silver;
			}
		}
		
		/// <summary>
		/// Tests silverPrice directly instead of calling GetMoneyType, with the same result: silver
		/// 0 with gold 4 gives 4, and silver 6 with gold 4 gives 6.
		/// </summary>
		public int GetPrice()
		{
			if(silverPrice != 0)
			{
				return silverPrice;
			}
			else
			{
				return goldPrice;
			}
		}
		/// <summary>
		/// Ingredients have no icon prefab, so this returns null.
		/// </summary>
		public GameObject GetIconPrefab() { return null; }
		public StoreDataType GetStoreDataType() { return StoreDataType.ingredient;}

		#endregion
		#region ICollectionInfo Members
		
		public Texture2D GetTexture()
		{
			Utils.LoadTexture(ref texture, texturePath);
			return this.texture;
		}

		public CollectionInfoType GetInfoType()
		{
			return CollectionInfoType.ingredient;
		}
		
		#endregion
		/// <summary>
		/// Returns the stored list itself, so changes a caller makes to it show up in this object.
		/// </summary>
		public List<int> GetDropRooms ()
		{
			return this.dropRooms;
		}
		
		public int GetDropProb()
		{
			return this.dropProbability;
		}
		public InventoryItemType GetInventoryItemType() { return InventoryItemType.ingredient; }

	}
}
