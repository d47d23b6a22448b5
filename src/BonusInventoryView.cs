/*
 * Shows one bonus entry. Init stores the BonusData, attaches or reuses a
 * PlayerInventoryItemsChangedCount component, registers a redraw callback on it and asks the
 * nested Controls to draw. Controls asks the bonus manager whether the id is owned. An owned bonus
 * shows its count at full opacity with a use button that runs this view's
 * InventoryBonusUseTransaction. An unowned one shows 0 at half opacity with a buy button, a
 * currency icon and a price. Inventory-change events and OnEnable redraw through the same
 * Controls.Init.
 */
using UnityEngine;
using System;
using Veltafen;
using Veltafen.DataResources;

namespace Veltafen
{
    [AddComponentMenu("Inventory/Bonus Inventory View")]
    public class BonusInventoryView : MonoBehaviour, IGameObject,
    ITransactionHolder<IItem>, IDataView<BonusData>
    {
        /// <summary>
        /// Inspector fields
        /// </summary>
        public Controls controls;

        /// <summary>
        /// Null until Init runs, and OnEnable and OnInventoryChanged skip redrawing while it is
        /// null.
        /// </summary>
        private BonusData data;

        /// <summary>
        /// Returned by GetTransaction. Controls casts its parent to ITransactionHolder&lt;IItem&gt;
        /// to reach it when the use button is clicked.
        /// </summary>
        ITransaction<IItem> transaction = new InventoryBonusUseTransaction();


        public BonusData GetData()
        {
            return data;
        }
        

        /// <summary>
        /// Init the specified data.
        /// </summary>
        /// <param name='data'>
        /// Data type to initialize BonusInventoryView
        /// </param>
        public void Init(BonusData data)
        {
            this.data = data;

            // Reuses an existing listener component so repeated Init calls add no second one, but
            // RegisterAction is still called on every Init.
            PlayerInventoryItemsChangedCount itemChanged =
                gameObject.GetComponent<PlayerInventoryItemsChangedCount>();

            if (!itemChanged)
                itemChanged = gameObject.AddComponent<PlayerInventoryItemsChangedCount>();

            itemChanged.RegisterAction(OnInventoryChanged);

            controls.Init(data, this);
        }

        /// <summary>
        /// Redraws only when both type and id match, so a change to another bonus is ignored, and
        /// so is a food that shares this id. The count argument is unused because Controls rereads
        /// the count from the bonus manager.
        /// </summary>
        void OnInventoryChanged(string id, int count, InventoryItemType type)
        {
            if (data != null && data.GetInventoryItemType() == type && data.GetId() == id)
            {
                controls.Init(data, this);
            }
        }


        /// <summary>
        /// Raises the enable event.
        /// </summary>
        void OnEnable()
        {
            // Rebuilds the display from the current manager state each time the object becomes
            // active again, once data is set.
            if (data != null)
                controls.Init(data, this);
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
            return gameObject;
        }
        
        
        public ITransaction<IItem> GetTransaction()
        {
            return transaction;
        }
        
        
        /// <summary>
        /// Controls of BonusInventoryView.
        /// </summary>
        [Serializable]
        public class Controls : InventoryViewControls<BonusData>
        {
            /// <summary>
            /// Copies of the latest Init arguments, which the button delegates read at click time.
            /// </summary>
            private BonusData data;
            private IGameObject parent;
            public UIButton buyButton;
            public SpriteBase moneyIcon;
            public SpriteText priceText;
            /// <summary>
            /// Buy transaction owned by this Controls instance, separate from the parent view's use
            /// transaction.
            /// </summary>
            StoreBonusElementTransaction buyTransaction = new StoreBonusElementTransaction();

            /// <summary>
            /// The DisableSafeOnEnable flag is cleared before activation, or that component's
            /// OnEnable would deactivate the button again at once. The delegate looks the item up
            /// by id when clicked rather than capturing it here.
            /// </summary>
            private void EnableUseButton()
            {
                useButton.GetComponent<DisableSafeOnEnable>().SetNeedDisable(false);
                useButton.gameObject.SetActiveRecursively(true);
                useButton.controlIsEnabled = true;
                useButton.SetValueChangedDelegate((btn) =>
                {
                    ((ITransactionHolder<IItem>)parent).GetTransaction().
                        Transaction(Game.GetInventoryManager().GetBonusManager().GetItem(data.GetId()));
                }
                );
            }

            /// <summary>
            /// Removes the delegate and disables the control, then sets the flag so
            /// DisableSafeOnEnable switches the button off again if a recursive activation reaches
            /// it.
            /// </summary>
            private void DisableUseButton()
            {
                useButton.SetValueChangedDelegate(null);
                useButton.controlIsEnabled = false;
                useButton.GetComponent<DisableSafeOnEnable>().SetNeedDisable(true);
                useButton.gameObject.SetActiveRecursively(false);
            }

            /// <summary>
            /// Uses the same clear-flag-then-activate order for the button, the currency icon and
            /// the price label. The currency choice has two outcomes: gold gets the gold texture
            /// and every other MoneyType gets silver.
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
            /// Ownership comes from HasItem on the bonus manager. For example, a bonus held 3 times
            /// shows "3" at alpha 1.0 with use on and buy hidden. An unowned one shows "0" at alpha
            /// 0.5 with use hidden and buy, icon and price shown.
            /// </summary>
            public override void Init(BonusData data, IGameObject parent)
            {
                this.data = data;
                this.parent = parent;

                nameText.Text = data.GetName();
                viewSprite.SetTex(data.GetTexture());
                descriptionText.Text = data.GetDescription();

                if (Game.GetInventoryManager().GetBonusManager().HasItem(data.GetId()))
                {
                    IItem item = Game.GetInventoryManager().GetBonusManager().GetItem(data.GetId());
                    countText.Text = item.GetCount().ToString();
                    EnableUseButton();
                    DisableBuyButton();
                    viewSprite.SetMaterialColorAlpha(1.0f);
                }
                else
                {
                    countText.Text = "0";
                    DisableUseButton();
                    viewSprite.SetMaterialColorAlpha(0.5f);
                    EnableBuyButton();
                }
            }


            /// <summary>
            /// Runs the base reset and then hides both button groups, which leaves them flagged to
            /// stay off when reactivated.
            /// </summary>
            public override void Reset()
            {
                base.Reset();
                DisableUseButton();
                DisableBuyButton();
            }
        }
    }
}
