/*
 * Uses a bonus from the inventory once the player confirms. On confirm, the bonus id leaves the
 * inventory's bonus store, joins the active bonuses, and completes the USE_BONUS tutorial quests.
 * The dialog image is read from the store's bonus data, so the id must exist there before
 * Transaction is called.
 */
using System;
using UnityEngine;
using Veltafen.DataResources;

namespace Veltafen
{
	public class InventoryBonusUseTransaction : ITransaction<IItem>
	{
		public void Transaction (IItem product)
		{
			Action<object> action = delegate(object t) {
					
				Game.GetInventoryManager().GetBonusManager().RemoveItem(product.GetId());
				Game.GetActiveBonusManager().AddBonus(product.GetId());
				Game.GetQuestManager().CompleteTutorialQuests("USE_BONUS");
			
				// Only this one bonus id is also reported to the manual manager.
				if(product.GetId() == "BON002")
				{
					Game.GetManualManager().bonus_used(Res.GetStoreResourceManager().GetBonusManager().GetBonus(product.GetId()));
				}
			};

			Debug.Log("Dialog text: " + Localization.GetText("do_you_want_use_that_item"));

			ConfirmDialog.InitData data = new ConfirmDialog.InitData() {
                DialogTitle = Localization.GetText("confirmation_text"),
                DialogText = Localization.GetText("do_you_want_use_that_item"),
                PositiveAction = action,
                NegativeAction = null,
                DialogImage = Res.GetStoreResourceManager().GetBonusManager().GetBonus(product.GetId()).GetTexture(),
                DialogType = ConfirmDialog.DialogType.Use
            };
            ConfirmDialog.ShowDialog(data);
		}
	}
}
