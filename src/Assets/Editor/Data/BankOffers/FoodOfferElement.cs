/*
 * Offer element for food: GetData fetches the food's store data by id, and Give adds the element's
 * count of that food to the inventory.
 */
namespace Veltafen.DataResources
{
	public class FoodOfferElement : OfferElement
	{
		public FoodOfferElement (string elementId, int count) : base(elementId, OfferElementType.food, count)
		{
		}
		
		
		#region implemented abstract members of OfferElement
		public override IStoreElementData GetData ()
		{
			return Res.GetStoreResourceManager().GetFoodManager().GetFood(GetElementId());
		}
		public override void Give ()
		{
			Game.GetInventoryManager().GetFoodManager().AddItem(GetElementId(), GetCount());
		}
		
		#endregion
	}
}
