/*
 * Store data for a food item: localization keys for name and description, an effect, a price in
 * silver or gold, and an icon prefab and texture loaded on request. It identifies as food to both
 * the store and the inventory.
 */
using UnityEngine;

namespace Veltafen.DataResources
{
	public class FoodData : IStoreElementData
	{
		private string id;
		private string nameId;
		private FoodEffect effect;
		
		private int silver; // silver or gold, silver is preferential
		private int gold;
		
		private string descriptionId;
		private string iconPath;
		private GameObject iconPrefab;
		
		private string texturePath;
		
		private Texture2D tex;
		
		public FoodData (string id, string nameId, FoodEffect effect, int silver, int gold, string descriptionId, string iconPath, string texturePath)
		{
			this.id = id;
			this.nameId = nameId;
			this.effect = effect;
			this.silver = silver;
			this.gold = gold;
			
			this.descriptionId = descriptionId;
			this.iconPath = iconPath;
			this.texturePath = texturePath;
		}
		
		public string GetId() { return id; }
		
		public string GetName() { return Localization.GetText(nameId); }
		
		public FoodEffect GetEffect() { return effect; }
		
		/// <summary>
		/// A silver price of zero marks the food as sold for gold; any other silver value marks it
		/// as sold for silver.
		/// </summary>
		public MoneyType GetMoneyType()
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
		
		/// <summary>
		/// Example: silver 0 with gold 3 gives 3; silver 7 with gold 3 gives 7, and gold is
		/// ignored.
		/// </summary>
		public int GetPrice()
		{
			if(GetMoneyType() == MoneyType.gold)
			{
				return gold;
			}
			else
			{
				return silver;
			}
		}
		
		
		public string GetDescription() { return Localization.GetText(descriptionId); }
		
		
		public GameObject GetIconPrefab() 
		{ 
			Utils.LoadPrefab(ref iconPrefab, iconPath);
			return iconPrefab; 
		}
		#region IStoreElementData implementation
		public StoreDataType GetStoreDataType ()
		{
			return StoreDataType.food;
		}
		#endregion
		public InventoryItemType GetInventoryItemType() { return InventoryItemType.food; }
		
		public Texture2D GetTexture ()
		{
			// The Resources load is repeated while the field is null, so a missing texture is
			// looked up again on each call.
			if(tex == null)
			{
				tex = (Texture2D)Resources.Load(texturePath, typeof(Texture2D));
			}
			
			return tex;
		}
	}
}
