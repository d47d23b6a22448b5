/*
 * Abstract base for miscellaneous store items: subclasses supply id, texts, price and visuals, and
 * may override the store data type, which defaults to different. The inventory type is not virtual
 * and reports other.
 */
using UnityEngine;

namespace Veltafen.DataResources
{
	public abstract class DifferentData : BaseResource, IStoreElementData
	{
		public abstract string GetId();
		
		public abstract string GetName();
		
		public abstract string GetDescription();
	
		public abstract MoneyType GetMoneyType(); 
		
		public abstract int GetPrice(); 
		
		public abstract GameObject GetIconPrefab();
				
		public abstract Texture2D GetTexture();
		#region IStoreElementData implementation
		public virtual StoreDataType GetStoreDataType ()
		{
			return StoreDataType.different;
		}

		#endregion
		public InventoryItemType GetInventoryItemType() { return InventoryItemType.other; }
	    
	}
}
