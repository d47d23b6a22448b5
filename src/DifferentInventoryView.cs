/*
 * Shows one DifferentData entry. Init stores the data, has the nested Controls draw it and hooks a
 * PlayerInventoryItemsChangedCount callback that redraws when this entry's type and id change.
 * Ownership is checked against the inventory's other-item manager. Unlike the bonus and food
 * views, neither branch of Controls.Init enables the use button: an owned item shows only its
 * count at full opacity, and an unowned one shows 0 at half opacity with the buy controls.
 */
using UnityEngine;
using Veltafen;
using Veltafen.DataResources;

namespace Veltafen
{
    public class DifferentInventoryView : MonoBehaviour, IGameObject, IDataView<DifferentData>
    {
        public Controls controls;

        /// <summary>
        /// Null until Init, and OnInventoryChanged ignores events until then.
        /// </summary>
        DifferentData vData;

        public void Init(DifferentData data)
        {
            vData = data;
            controls.Init(data, this);

            // Reuses an existing listener component if present, so only one is attached per
            // object.
            PlayerInventoryItemsChangedCount itemChanged =
                gameObject.GetComponent<PlayerInventoryItemsChangedCount>();

            if (!itemChanged)
                itemChanged = gameObject.AddComponent<PlayerInventoryItemsChangedCount>();

            itemChanged.RegisterAction(OnInventoryChanged);
        }

        /// <summary>
        /// Filters on both type and id. The count argument is ignored because Controls rereads the
        /// count from the other-item manager.
        /// </summary>
        void OnInventoryChanged(string id, int count, InventoryItemType type)
        {
            if (vData != null && vData.GetInventoryItemType() == type && vData.GetId() == id)
            {
                controls.Init(vData, this);
            }
        }


        public void ResetView()
        {
            controls.Reset();
        }



        /// <summary>
        /// Does not redraw on re-enable, so the display changes only through Init or a matching
        /// inventory-change event.
        /// </summary>
        void OnEnable()
        {

        }


        public GameObject GetGameObject()
        {
            return this.gameObject;
        }



        /// <summary>
        /// Controls of DifferentInventoryView.
        /// </summary>
        [System.Serializable]
        public class Controls : InventoryViewControls<DifferentData>
        {
            /// <summary>
            /// Latest Init arguments, read by the button delegates at click time.
            /// </summary>
            private DifferentData data;
            private IGameObject parent;
            public UIButton buyButton;
            public SpriteBase moneyIcon;
            public SpriteText priceText;

            /// <summary>
            /// Runs with the current data when the buy button is clicked.
            /// </summary>
            StoreDifferentElementTransaction buyTransaction = new StoreDifferentElementTransaction();

            private void EnableUseButton()
            {
                useButton.GetComponent<DisableSafeOnEnable>().SetNeedDisable(false);
                useButton.gameObject.SetActiveRecursively(true);
                useButton.controlIsEnabled = true;
                useButton.SetValueChangedDelegate((btn) =>
                {
                    ((ITransactionHolder<IItem>)parent).GetTransaction().
                        Transaction(Game.GetInventoryManager().GetOtherManager().GetItem(data.GetId()));
                }
                );

            }

            /// <summary>
            /// Drops the delegate and disables the control first, then sets the flag so a later
            /// recursive activation switches the button straight off again.
            /// </summary>
            private void DisableUseButton()
            {
                useButton.SetValueChangedDelegate(null);
                useButton.controlIsEnabled = false;
                useButton.GetComponent<DisableSafeOnEnable>().SetNeedDisable(true);
                useButton.gameObject.SetActiveRecursively(false);
            }

            /// <summary>
            /// The flag is cleared before activation, or DisableSafeOnEnable's OnEnable would hide
            /// the button as soon as it is shown. Any MoneyType other than gold gets the silver
            /// icon.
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
            /// For example, an owned item with count 2 shows "2" at alpha 1.0 with both buttons
            /// hidden. An unowned one shows "0" at alpha 0.5 with the buy button, icon and price
            /// shown.
            /// </summary>
            public override void Init(DifferentData data, IGameObject parent)
            {
                this.data = data;
                this.parent = parent;

                nameText.Text = data.GetName();
                descriptionText.Text = data.GetDescription();
                viewSprite.SetTex(data.GetTexture());

                if (Game.GetInventoryManager().GetOtherManager().HasItem(data.GetId()))
                {
                    IItem item = Game.GetInventoryManager().GetOtherManager().GetItem(data.GetId());
                    countText.Text = item.GetCount().ToString();
                    viewSprite.SetMaterialColorAlpha(1.0f);
                    DisableUseButton();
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
            /// Runs the base reset and then hides both button groups.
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
