/*
 * Groups the five per-kind resource managers and resolves a store element by id and inventory item
 * type. Each getter returns the manager passed to the constructor, and GetElement routes the
 * lookup to the one matching the type.
 */
using Veltafen;

namespace Veltafen.DataResources
{
	public class StoreResourceManager {
		private ToolResourceManager toolManager;
		private BonusResourceManager bonusManager;
		private FoodResourceManager foodManager;
		private DifferentResourceManager diffManager;
		private IngredientResourceManager ingredientManager;
		
		public StoreResourceManager (
			ToolResourceManager tm, BonusResourceManager bm, 
			FoodResourceManager fm, DifferentResourceManager dm,
			IngredientResourceManager im)
		{
			this.toolManager = tm;
			this.bonusManager = bm;
			this.foodManager = fm;
			this.diffManager = dm;
			this.ingredientManager = im;
		}
		
		public ToolResourceManager GetToolManager ()
		{
			return toolManager;
		}
		
		public BonusResourceManager GetBonusManager ()
		{
			return bonusManager;
		}
		
		public FoodResourceManager GetFoodManager ()
		{
			return foodManager;
		}
		
		public DifferentResourceManager GetDiffManager ()
		{
			return diffManager;
		}
		
		public IngredientResourceManager GetIngredientManager ()
		{
			return ingredientManager;
		}
		
		/// <summary>
		/// An unhandled type returns null; a missed id returns whatever the chosen manager does,
		/// which for tools is null after an error log and for food, bonus and other data is null
		/// with no log. The "other" type covers every DifferentData, weapons and charge items
		/// alike.
		/// </summary>
		public IStoreElementData GetElement (string id, InventoryItemType type)
		{
			if (type == InventoryItemType.tool) {
				return GetToolManager ().GetTool (id);
			} else if (type == InventoryItemType.food) {
				return GetFoodManager ().GetFood (id);
			} else if (type == InventoryItemType.bonus) {
				return GetBonusManager ().GetBonus (id);
			} else if (type == InventoryItemType.other) {
				return GetDiffManager ().GetData (id);
			} else if (type == InventoryItemType.ingredient) {
				return GetIngredientManager ().GetIngredient (id);
			} else {
				return null;
			}
		}
	}
}
