/*
 * Tab for Different items. Enabling only marks the tab open, and the list is filled once, on the
 * first Update in which the inventory is visible, from the init data's Different list.
 */
using UnityEngine;
using System.Collections.Generic;
using Veltafen;
using Veltafen.DataResources;


namespace Veltafen
{
    public class DifferentInventoryPanel : InventoryPanel<DifferentInventoryView,
    List<DifferentData>, DifferentData>
    {
        public override void OnEnable()
        {
            Inventory.Instance.SetOpenedTab(OpenedTabType.Different);

        }


        void Update()
        {
            if (!initialized && Inventory.Instance.IsVisible())
            {
                initialized = true;
                Init(Inventory.Instance.GetInitData().Different);
            }
        }
    }

}
