/*
 * Offer element for bonuses: GetData looks the id up in the store's bonus data, and Give adds this
 * element's count of that bonus to the player's inventory.
 */
namespace Veltafen.DataResources
{
	public class BonusOfferElement : OfferElement
	{
		public BonusOfferElement (string elementId, int count) : base(elementId, OfferElementType.bonus, count)
		{
		}
		
		
		#region implemented abstract members of OfferElement
		public override IStoreElementData GetData ()
		{
			return  Res.GetStoreResourceManager().GetBonusManager().GetBonus(GetElementId());
		}
		public override void Give ()
		{
			Game.GetInventoryManager().GetBonusManager().AddItem(GetElementId(), GetCount());
		}
		
		#endregion
	}
}
