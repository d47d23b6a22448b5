/*
 * Offer element for tools: GetData fetches the tool's store data by id, and Give adds the
 * element's count of that tool to the inventory.
 */
namespace Veltafen.DataResources
{
	public class ToolOfferElement : OfferElement
	{
		public ToolOfferElement (string elementId, int count) : base(elementId, OfferElementType.tool, count)
		{
		}
		
		
		#region implemented abstract members of OfferElement
		public override IStoreElementData GetData ()
		{
			return Res.GetStoreResourceManager().GetToolManager().GetTool(GetElementId());
		}
		public override void Give()
		{
			Game.GetInventoryManager().GetToolManager().AddItem(GetElementId(), GetCount());
		}
		
		#endregion
	}
}
