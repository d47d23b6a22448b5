/*
 * Bonus tab of the inventory. On each enable it marks the Bonuses tab as open and fills its list
 * from the inventory's init data, on the first enable only. It then scrolls the list and notifies
 * the manual manager when item BON002 is owned. Disabling sends the matching notification.
 */
using UnityEngine;
using System.Collections.Generic;
using Veltafen;
using Veltafen.DataResources;

namespace Veltafen
{
    public class BonusInventoryPanel : InventoryPanel<BonusInventoryView,
    List<BonusData>, BonusData>
    {
        public override void OnEnable()
        {
            Inventory.Instance.SetOpenedTab(OpenedTabType.Bonuses);

            if (!initialized)
            {
                initialized = true;
                Init(Inventory.Instance.GetInitData().Bonuses);
            }
            // A snapped item is scrolled to over 0.1 s, and then the list is scrolled to the first
            // item over 1 s.
            if (list.SnappedItem != null)
                list.ScrollToItem(list.SnappedItem, 0.1f);

            list.ScrollToItem(0, 1.0f);


            if (Game.GetInventoryManager().GetBonusManager().HasItem("BON002"))
            {
                Game.GetManualManager().inventory_bonus_panel_enabled();
            }
        }


        void OnDisable()
        {
            Game.GetManualManager().inventory_bonus_panel_disabled();
        }


        public void InventoryWasShown()
        {

        }


        /// <summary>
        /// Runs every frame while the panel is active and puts the Bonuses tab back if the opened
        /// tab holds any other value.
        /// </summary>
        void Update()
        {
            if (Inventory.Instance.GetOpenedTab() != OpenedTabType.Bonuses)
                Inventory.Instance.SetOpenedTab(OpenedTabType.Bonuses);
        }
    }
}
