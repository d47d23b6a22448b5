/*
 * Shows one food entry. Init stores the FoodData, attaches or reuses a
 * PlayerInventoryItemsChangedCount component, registers a redraw callback and asks the nested
 * Controls to draw. Controls checks the food manager: owned food shows its count at full opacity
 * with a use button, and unowned food shows 0 at half opacity with a buy button, a currency icon
 * and a price. The use button runs the view's InventoryFoodUseTransaction only when the player is
 * not at full health and otherwise opens a message box. Buying goes through
 * StoreFoodElementTransactionWithoutApprove.
 */
using UnityEngine;
using System;
using Veltafen;
using Veltafen.DataResources;

namespace Veltafen
{
    /// <summary>
    /// Food inventory view.
    /// </summary>
    public class FoodInventoryView : MonoBehaviour, IGameObject, ITransactionHolder<IItem>,
    IDataView<FoodData>
    {
        public Controls controls;
        /// <summary>
        /// Null until Init, and the change callback skips redrawing until then.
        /// </summary>
        private FoodData data;

        /// <summary>
        /// Controls reaches it by casting its parent to ITransactionHolder&lt;IItem&gt;.
        /// </summary>
        ITransaction<IItem> transaction = new InventoryFoodUseTransaction();

        /// <summary>
        /// Init the specified data.
        /// </summary>
        /// <param name='data'>
        /// Data.
        /// </param>
        public void Init(FoodData data)
        {
            this.data = data;

            // Reuses the component if one is already attached, so repeated Init calls add no
            // second listener, but RegisterAction is still called each time.
            PlayerInventoryItemsChangedCount itemChanged =
                gameObject.GetComponent<PlayerInventoryItemsChangedCount>();

            if (!itemChanged)
                itemChanged = gameObject.AddComponent<PlayerInventoryItemsChangedCount>();

            itemChanged.RegisterAction(OnInventoryChanged);
            controls.Init(data, this);
        }

        /// <summary>
        /// Redraws only for events whose type and id both match. The count argument is unused
        /// because Controls rereads the count from the food manager.
        /// </summary>
        void OnInventoryChanged(string id, int count, InventoryItemType type)
        {
            if (data != null && data.GetInventoryItemType() == type && data.GetId() == id)
            {
                controls.Init(data, this);
            }
        }


        /// <summary>
        /// Resets the view.
        /// </summary>
        public void ResetView()
        {
            controls.Reset();
        }


        /// <summary>
        /// GetGameObject
        /// </summary>
        /// <returns> GameObject </returns>
        public GameObject GetGameObject()
        {
            return this.gameObject;
        }

        public ITransaction<IItem> GetTransaction()
        {
            return transaction;
        }


        /// <summary>
        /// Controls of FoodInventoryView.
        /// </summary>
        [Serializable]
        public class Controls : InventoryViewControls<FoodData>
        {
            /// <summary>
            /// Latest Init arguments, which the button delegates read when clicked, not when
            /// created.
            /// </summary>
            private FoodData data;
            private IGameObject parent;
            public UIButton buyButton;
            public SpriteBase moneyIcon;
            public SpriteText priceText;
            /// <summary>
            /// Buy transaction held by the Controls itself, separate from the parent's use
            /// transaction.
            /// </summary>
            private StoreFoodElementTransactionWithoutApprove buyTransaction = new StoreFoodElementTransactionWithoutApprove();


            /// <summary>
            /// The DisableSafeOnEnable flag must be cleared before activation, or its OnEnable
            /// would hide the button again at once.
            /// </summary>
            private void EnableUseButton()
            {
                useButton.GetComponent<DisableSafeOnEnable>().SetNeedDisable(false);
                useButton.gameObject.SetActiveRecursively(true);
                useButton.controlIsEnabled = true;
                useButton.SetValueChangedDelegate((btn) =>
                {
                    // Full health blocks use. The item is looked up by id and passed to the use
                    // transaction only when IsFullHealth is false. Otherwise a localized message
                    // box opens with a single OK button that has no action.
                    if (!Game.GetPlayerStats().IsFullHealth())
                    {
                        ((ITransactionHolder<IItem>)parent).GetTransaction().
                            Transaction(Game.GetInventoryManager().GetFoodManager().GetItem(data.GetId()));
                    }else
                    {
                        // This local named data holds the message-box settings only inside this
                        // branch, while the branch above reads the FoodData field.
                        var data = new MessageBoxPanel.Data
                        {
                            Message = DataResources.Localization.GetText("s6_msg_full_health"),
                            PositiveButtonTitle = DataResources.Localization.GetText("s6_btn_ok"),
                            PositiveButtonAction = null
                        };
                  
                        MessageBoxPanel.Create(data);
                    }
                    
                }
                );
            }

            /// <summary>
            /// Removes the delegate and sets the flag so that DisableSafeOnEnable turns the button
            /// off again if a parent reactivates the hierarchy.
            /// </summary>
            private void DisableUseButton()
            {
                useButton.SetValueChangedDelegate(null);
                useButton.controlIsEnabled = false;
                useButton.GetComponent<DisableSafeOnEnable>().SetNeedDisable(true);
                useButton.gameObject.SetActiveRecursively(false);
            }

            /// <summary>
            /// Enables the buy button, currency icon and price label in clear-flag-then-activate
            /// order. Gold maps to the gold texture and every other MoneyType to silver.
            /// </summary>
            private void EnableBuyButton()
            {
                buyButton.GetComponent<DisableSafeOnEnable>().SetNeedDisable(false);
                buyButton.gameObject.SetActiveRecursively(true);
                buyButton.controlIsEnabled = true;
                buyButton.SetValueChangedDelegate((btn) =>
                {
                    buyTransaction.Transaction(data);
                }
                );
                moneyIcon.
                    GetComponent<DisableSafeOnEnable>().SetNeedDisable(false);
                priceText.
                    GetComponent<DisableSafeOnEnable>().SetNeedDisable(false);
                moneyIcon.gameObject.SetActiveRecursively(true);
                priceText.gameObject.SetActiveRecursively(true);

                if (data.GetMoneyType() == MoneyType.gold)
                {
                    moneyIcon.SetTex(TexturesHolder.GetGoldTexture());
                }
                else
                {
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
                moneyIcon.
                    GetComponent<DisableSafeOnEnable>().SetNeedDisable(true);
                priceText.
                    GetComponent<DisableSafeOnEnable>().SetNeedDisable(true);
                moneyIcon.gameObject.SetActiveRecursively(false);
                priceText.gameObject.SetActiveRecursively(false);
            }


            /// <summary>
            /// Ownership comes from HasItem on the food manager. For example, holding 4 of this
            /// food shows "4" at alpha 1.0 with use on and buy hidden. Holding none shows "0" at
            /// alpha 0.5 with use hidden and buy shown with its price.
            /// </summary>
            public override void Init(FoodData data, IGameObject parent)
            {
                this.data = data;
                this.parent = parent;

                nameText.Text = data.GetName();
                descriptionText.Text = data.GetDescription();
                viewSprite.SetTex(data.GetTexture());

                if (Game.GetInventoryManager().GetFoodManager().HasItem(data.GetId()))
                {
                    IItem item = Game.GetInventoryManager().GetFoodManager().GetItem(data.GetId());
                    countText.Text = item.GetCount().ToString();
                    viewSprite.SetMaterialColorAlpha(1.0f);
                    EnableUseButton();
                    DisableBuyButton();
                }
                else
                {
                    countText.Text = "0";
                    viewSprite.SetMaterialColorAlpha(0.5f);
                    DisableUseButton();
                    EnableBuyButton();
                }
            }


            /// <summary>
            /// Runs the base reset first, then hides the buy controls and the use button, leaving
            /// both flagged to stay hidden.
            /// </summary>
            public override void Reset()
            {
                base.Reset();
                DisableBuyButton();
                DisableUseButton();
            }
        }
    }
}
