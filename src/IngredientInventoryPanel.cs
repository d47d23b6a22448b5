/*
 * Ingredient tab. OnEnable marks the Ingredient tab open, and Update builds the list once, on the
 * first frame the inventory is visible, from the init data's Ingredient list. Later frames skip
 * the build.
 */
using UnityEngine;
using System.Collections.Generic;

using Veltafen;
using Veltafen.DataResources;

namespace Veltafen
{
    public class IngredientInventoryPanel : InventoryPanel<IngredientInventoryView,
    List<IngredientData>, IngredientData>
    {
        public override void OnEnable()
        {
            Inventory.Instance.SetOpenedTab(OpenedTabType.Ingredient);
        }
        void Update()
        {
            if (!initialized && Inventory.Instance.IsVisible())
            {
                initialized = true;
                Init(Inventory.Instance.GetInitData().Ingredient);
            }
        }
    }
}
