/*
 * Store data for a tool: localization keys for name and description, an effect, a price in silver
 * or gold, and an icon prefab and texture loaded on request. It identifies as a tool to both the
 * store and the inventory.
 */
using UnityEngine;

namespace Veltafen.DataResources
{
	public class ToolData : IStoreElementData
	{
		private string id;
		private string nameId;
		private ToolEffect effect;
		private string descriptionId;
		
		private int silver; // silver or gold, silver is preferential
		private int gold;
		
		private string iconPath;
		private GameObject iconPrefab;
		
		private string texturePath;
		
		private Texture2D tex;
		
		public ToolData (string id, string nameId, ToolEffect effect, string descId, int silver, int gold, string iconPath, string texturePath)
		{
			this.id = id; 
			this.nameId = nameId; 
			this.effect = effect; 
			this.descriptionId = descId; 
			
			this.silver = silver; 
			this.gold = gold; 
	
			this.iconPath = iconPath;
			this.texturePath = texturePath;
		}
		
		public string GetId() { return id; }
		
		public string GetName() { return Localization.GetText(nameId); }
		
		public ToolEffect GetEffect() { return effect; }
		
		public string GetDescription() { return Localization.GetText(descriptionId); }
		
		public GameObject GetIconPrefab() 
		{ 
			Utils.LoadPrefab(ref iconPrefab, iconPath);
			return iconPrefab; 
		}
		
		/// <summary>
		/// Zero silver means the tool is bought with gold; any other silver value means it is
		/// bought with silver.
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
		/// Example: silver 0 with gold 2 gives 2; silver 50 with gold 2 gives 50.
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
		#region IStoreElementData implementation
		public StoreDataType GetStoreDataType ()
		{
			return StoreDataType.tool;
		}
		
		public InventoryItemType GetInventoryItemType() { return InventoryItemType.tool; }
		#endregion
		public Texture2D GetTexture ()
		{
			// Retries the Resources load on each call while the texture is still null.
			if(tex == null)
			{
				tex = (Texture2D)Resources.Load(texturePath, typeof(Texture2D));
			}
			return tex;
		}
	}	
}
