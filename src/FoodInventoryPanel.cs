/*
 * Food tab. Enabling marks the Foods tab open, and the list is built once, on the first Update in
 * which the inventory is visible, from the init data's Foods list.
 */
using UnityEngine;
using System.Collections.Generic;
using Veltafen;
using Veltafen.DataResources;

namespace Veltafen
{
    public class FoodInventoryPanel : InventoryPanel<FoodInventoryView,
    List<FoodData>, FoodData>
    {
        public override void OnEnable()
        {
            Inventory.Instance.SetOpenedTab(OpenedTabType.Foods);
        }


        void Update()
        {
            if (!initialized && Inventory.Instance.IsVisible())
            {
                initialized = true;
                Init(Inventory.Instance.GetInitData().Foods);
            }
        }
    }
}
