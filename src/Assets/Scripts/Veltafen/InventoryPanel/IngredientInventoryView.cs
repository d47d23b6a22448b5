/*
 * Shows one ingredient slot in an inventory panel: its name, description, texture and owned count,
 * plus a buy control with a price when the player owns none of it. Init stores the data, fills the
 * nested Controls and subscribes to a PlayerInventoryItemsChangedCount component, adding that
 * component if it is missing. A later change with the same id and item type runs Controls.Init
 * again, so the count and buttons are read back from the ingredient manager. ResetView clears the
 * slot through Controls.Reset.
 */
using System;
using UnityEngine;


namespace Veltafen
{
	public class IngredientInventoryView:MonoBehaviour,IGameObject, 
	IDataView<DataResources.IngredientData>
	{
		/// <summary>
		/// Data from the last Init call. It stays null until then, so OnInventoryChanged ignores
		/// events that arrive first.
		/// </summary>
		private DataResources.IngredientData vData;
		public Controls controls;
		
		[Serializable]
		public class Controls:InventoryViewControls<DataResources.IngredientData>
		{
			/// <summary>
			/// One transaction object per Controls, reused by every buy click.
			/// </summary>
			private StoreIngredientsElementTransaction buyTransaction= new StoreIngredientsElementTransaction();
			
			private DataResources.IngredientData data;
			private IGameObject parent;
			
			public UIButton buyButton;
			
			public SpriteBase moneyIcon;
			
			public SpriteText priceText;
			
			private void EnableUseButton()
			{
				useButton.GetComponent<DisableSafeOnEnable>().SetNeedDisable(false);
				useButton.gameObject.SetActiveRecursively(true);
				useButton.controlIsEnabled = true;
				useButton.SetValueChangedDelegate(delegate(IUIObject btn) {
					return;
				});
			}
			/// <summary>
			/// Clears the click handler and the enabled flag before hiding the button. The same
			/// order is used for the buy button below.
			/// </summary>
			private void DisableUseButton()
			{
				useButton.SetValueChangedDelegate(null);
				useButton.controlIsEnabled = false;
				
				useButton.GetComponent<DisableSafeOnEnable>().SetNeedDisable(true);
				useButton.gameObject.SetActiveRecursively(false);
			}
			private void EnableBuyButton()
			{
				buyButton.GetComponent<DisableSafeOnEnable>().SetNeedDisable(false);
				buyButton.gameObject.SetActiveRecursively(true);
				buyButton.controlIsEnabled = true;
				
				// The delegate reads the data field when clicked, so after a later Init it buys
				// whichever ingredient the controls hold at that time.
				buyButton.SetValueChangedDelegate(delegate(IUIObject btn) {
					this.buyTransaction.Transaction(data);
					return;
				});
				
				this.moneyIcon.GetComponent<DisableSafeOnEnable>().SetNeedDisable(false);
				this.priceText.GetComponent<DisableSafeOnEnable>().SetNeedDisable(false);
				
				this.moneyIcon.gameObject.SetActiveRecursively(true);
				this.priceText.gameObject.SetActiveRecursively(true);
				
				// Any money type other than gold gets the silver icon.
				if(data.GetMoneyType()== DataResources.MoneyType.gold)
				{
					moneyIcon.SetTex(TexturesHolder.GetGoldTexture());
				}else{
					moneyIcon.SetTex(TexturesHolder.GetSilverTexture());
				}
				priceText.Text = data.GetPrice().ToString();
			}
			private void DisableBuyButton()
			{
				buyButton.SetValueChangedDelegate(null);
				buyButton.controlIsEnabled = false;
				
				buyButton.GetComponent<DisableSafeOnEnable>().SetNeedDisable(true);
				buyButton.gameObject.SetActiveRecursively(false);
				
				this.moneyIcon.GetComponent<DisableSafeOnEnable>().SetNeedDisable(true);
				this.priceText.GetComponent<DisableSafeOnEnable>().SetNeedDisable(true);
				
				this.moneyIcon.gameObject.SetActiveRecursively(false);
				this.priceText.gameObject.SetActiveRecursively(false);
			}
			
			/// <summary>
			/// Refills the texts and sprite, then picks one of two states by whether the ingredient
			/// manager reports the id as owned.
			/// </summary>
			public override void Init(Veltafen.DataResources.IngredientData data, IGameObject parent)
			{
				this.data = data;
				this.parent = parent;
				this.nameText.Text = data.GetName();
				this.descriptionText.Text = data.GetDescription();
				
				viewSprite.SetTex(data.GetTexture());
				
				if(Game.GetInventoryManager().GetIngredientManager().HasItem(data.GetId()))
				{
					IItem item = Game.GetInventoryManager().GetIngredientManager().GetItem(data.GetId());
					this.countText.Text = item.GetCount().ToString();
					// Owned: the stored count is shown, the sprite is at full alpha, and neither
					// the use nor the buy button is shown.
					viewSprite.SetMaterialColorAlpha(1f);
									
					this.DisableUseButton();
					this.DisableBuyButton();
				}else{
					// Not owned: the count shows "0", the sprite is dimmed to alpha 0.5, and only
					// the buy button with its price is offered.
					this.countText.Text = "0";
					viewSprite.SetMaterialColorAlpha(0.5f);	
					
					this.DisableUseButton();
					this.EnableBuyButton();
				}
			}
			/// <summary>
			/// Runs the base reset first, then hides both buttons together with the price icon and
			/// text.
			/// </summary>
			public override void Reset()
			{
				base.Reset();
				this.DisableUseButton();
				this.DisableBuyButton();
			}
		}
		
		public void Init(DataResources.IngredientData data)
		{
			vData = data;
			
			controls.Init(data, this);
			
			PlayerInventoryItemsChangedCount playerInventoryChanged = GetComponent<PlayerInventoryItemsChangedCount>();
			// Unity's object-to-bool conversion is used here, so the component is added only when
			// none is found.
			if(!playerInventoryChanged)
			{
				playerInventoryChanged = gameObject.AddComponent<PlayerInventoryItemsChangedCount>();
			}
			playerInventoryChanged.RegisterAction(OnInventoryChanged);
		}
		
		private void OnInventoryChanged(string id, int count, InventoryItemType type)
		{
			// Both the item type and the id must match the shown data. The count argument is
			// ignored, because Controls.Init reads the count from the manager again.
			if(vData!=null && vData.GetInventoryItemType() == type && vData.GetId()== id)
			{
				controls.Init(vData, this);
			}
		}
		
		public void ResetView()
		{
			controls.Reset();
		}
		
		void OnEnable () {
		}
		
		public GameObject GetGameObject()
		{
			return gameObject;
		}
	}
}
