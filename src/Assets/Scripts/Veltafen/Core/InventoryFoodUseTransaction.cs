/*
 * Eats a food item after the player confirms. The confirm action removes the item first and then
 * looks up the food's effect. If the effect is missing, it logs an error and returns, and the item
 * stays removed. Otherwise it may raise max health and then adds the effect's value to health.
 */
using System;
using Veltafen.DataResources;

namespace Veltafen
{
	public class InventoryFoodUseTransaction : ITransaction<IItem>
	{	
		public void Transaction (IItem product)
		{
			Action<object> action = delegate(object t) {
					
				Game.GetInventoryManager().GetFoodManager().RemoveItem(product.GetId());
				
				FoodData food = Res.GetStoreResourceManager().GetFoodManager().GetFood(product.GetId());
				IEffectData<FoodEffect> effect = Res.GetEffectsDataManager().GetFoodEffectManager().GetEffect(food.GetEffect());
				
				if(effect == null)
				{
					UnityEngine.Debug.LogError("not exist such food effect" + food.GetEffect()); 
					return;
				}
				
				// The cast of default(FoodEffect) is 0. Any non-zero tag is added to max health
				// before health is added.
				if(effect.GetTag() != (int)default(FoodEffect))
				{
					Game.GetPlayerStats().AddMaxHeathAddition(effect.GetTag()); 
				}
				
				Game.GetPlayerStats().AddHealth(effect.GetValue());
						
						
				// Only food F0001 notifies the MQ0008 controller.
				if(product.GetId() == "F0001")
				{
					Game.GetManualManager().GetMQ0008Controller().UseF0001();
				}	
			};
            
            ConfirmDialog.InitData data = new ConfirmDialog.InitData() {
                DialogTitle = Localization.GetText("confirmation_text"),
                DialogText = Localization.GetText("do_you_want_use_that_item"),
                PositiveAction = action,
                NegativeAction = null,
                DialogImage = Res.GetStoreResourceManager().GetFoodManager().GetFood(product.GetId()).GetTexture(),
                DialogType = ConfirmDialog.DialogType.Use
            };
            ConfirmDialog.ShowDialog(data);
		}
	}
}
