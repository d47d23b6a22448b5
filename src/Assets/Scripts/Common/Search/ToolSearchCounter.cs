/*
 * Shows how many of one tool the player holds. The count is read from the tool manager on Start.
 * After that it updates only from inventory count changes whose item type is tool and whose id
 * equals toolId.
 */
using UnityEngine;
using Veltafen;
using Veltafen.DataResources;

namespace Veltafen {
    [AddComponentMenu("Search/Tool Search Counter")]
    [RequireComponent(typeof(PlayerInventoryItemsChangedCount))]
    [RequireComponent(typeof(SpriteText))]
    public class ToolSearchCounter : MonoBehaviour {
        public string toolId;
		private SpriteText text;
		
        void Start () {    	
			text = GetComponent<SpriteText>();
            GetComponent<PlayerInventoryItemsChangedCount>().RegisterAction(OnInventoryItemChangedCount);
            text.Text = Game.GetInventoryManager().GetToolManager().GetItemCount(toolId).ToString();
        }
		        
		void OnInventoryItemChangedCount(string itemId, int count, InventoryItemType itemType) {			
			if (itemType == InventoryItemType.tool && itemId == toolId) {
				text.Text = count.ToString();
			}
		}
    }
}
