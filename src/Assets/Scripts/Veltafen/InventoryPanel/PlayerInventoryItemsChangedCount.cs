/*
 * Forwards an inventory item's id, count and type to the handler's action when one is set.
 */
using System;
using UnityEngine;

namespace Veltafen
{
	[AddComponentMenu("Game/Inventory/Player Inventory Item Changed Count")]
	public class PlayerInventoryItemsChangedCount:BaseHandler<Action<string, int, InventoryItemType>>
	{
		public void OnInventoryItemChangedCount(string id, int count, InventoryItemType type)
		{
			if(action != null)
			{
				action(id, count, type);
			}
		}
	}
}
