/*
 * Store data for a bonus item: name and description as localization keys, an effect, a duration, a
 * price in silver or gold, an ingredient formula, and an icon prefab and texture loaded on
 * request. It reports itself as a bonus to both the store and the inventory.
 */
using UnityEngine;

namespace Veltafen.DataResources
{
    public class BonusData : IStoreElementData
    {
    	private string id; 
    	private string nameId; 
    	private BonusEffect effect;
    	private string descriptionId;
    	private float duration; 
    	
    	private int silver;  // silver or gold, silver is preferential
    	private int gold; 
    	
    	private string iconPath;
    	private GameObject iconPrefab;
    	
    	private string texturePath;
    	
    	private Texture2D tex;
    	private BonusFormula formula;
    	
    	public BonusData (string id, string nameId, BonusEffect effect, string descId, float duration, int silver, int gold, string iconPath, string texturePath, BonusFormula formula)
    	{
    		this.id = id; 
    		this.nameId = nameId;
    		this.effect = effect;
    		this.descriptionId = descId;
    		this.duration = duration;   
			
			this.silver = silver;    	
			this.gold = gold;
			
			this.iconPath = iconPath;
    		this.texturePath = texturePath;
    		this.formula = formula;
    	}
        
        public string GetId() { return id; }
        
        public string GetName() { return Localization.GetText(nameId); }
        
        public BonusEffect GetEffect() { return effect; }
        
        public string GetDescription() { return Localization.GetText(descriptionId); }
        
        public float GetDuration() { return duration; }
        /// <summary>
        /// A silver price of zero means the item is sold for gold; any other value, negatives
        /// included, makes it a silver item.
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
		/// Picks the price that matches GetMoneyType: silver 0 with gold 5 gives 5 gold, while
		/// silver 10 with gold 5 gives 10 silver and ignores gold.
		/// </summary>
		public int GetPrice()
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
		public GameObject GetIconPrefab() 
	    { 
			Utils.LoadPrefab(ref iconPrefab, iconPath);
			return iconPrefab; 
		}
		
		#region IStoreElementData implementation
		public StoreDataType GetStoreDataType ()
		{
			return StoreDataType.bonus;
		}

		
		#endregion
		public InventoryItemType GetInventoryItemType() { return InventoryItemType.bonus; }

		public Texture2D GetTexture ()
		{
			// Resources.Load runs only while the field is null, so a failed load is tried again on
			// the next call.
			if(tex == null)
			{
				tex = (Texture2D)Resources.Load(texturePath, typeof(Texture2D));
			}
			
			return tex;
		}
		
		public BonusFormula GetFormula()
		{
			return formula;
		}
	}
}
