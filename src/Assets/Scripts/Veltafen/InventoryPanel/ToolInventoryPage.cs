/*
 * Tools tab panel: marks Tools as the opened tab whenever it is enabled, and fills itself once, on
 * its first update after the inventory becomes visible, from the Tools list.
 */
using System.Collections.Generic;

using UnityEngine;
using Veltafen.DataResources;

namespace Veltafen
{
	public class ToolInventoryPanel:InventoryPanel<ToolInventoryView,
	List<ToolData>, 	ToolData>
	{
		public override void OnEnable ()
		{
			Singleton<Inventory>.GetSingleton().SetOpenedTab(OpenedTabType.Tools);
		}
		void Update()
		{
			if(!initialized && Singleton<Inventory>.GetSingleton().IsVisible())
			{
				initialized = true;
				Init(Singleton<Inventory>.GetSingleton().GetInitData().Tools);
			}
		}
	}
}
