/*
 * Shows a purchase confirmation with an image, title, text, currency icon and price, and passes
 * the player's choice to a caller action. ShowDialog instantiates the prefab at the layer 11 depth
 * and calls Init, then Show. Init hands the data to Controls, which wires the buy, big close and
 * small close buttons. Each of these calls Hide on the owning panel with the positive or negative
 * action. Hide runs that action with a null argument only after the dismiss transition ends, then
 * tears down the backdrop and the dialog.
 */
using UnityEngine;
using System;
using Veltafen.DataResources;

namespace Veltafen
{
    [RequireComponent(typeof(UIPanel))]
    [AddComponentMenu("Game/Panels/Buy Product Dialog")]
    public class BuyProductDialog : MonoBehaviour, IPanel, IGameObject, IHudPanel<BuyProductDialog.InitData>
    {
        public const string PANEL_NAME = "BUY_PRODUCT_DIALOG";

        public class InitData
        {
            public string DialogTitle { get; set; }
            public string DialogText { get; set; }
            public Texture2D DialogImage { get; set; }
            public Action<System.Object> PositiveAction { get; set; }
            public Action<System.Object> NegativeAction { get; set; }
            public string PositiveButtonTitle { get; set; }
            public string NegativeButtonTitle { get; set; }
            public MoneyType MoneyType { get; set; }
            public int Price { get; set; }
        }

        public Controls controls;

        private InitData initData;

        private DarkTextureManager dark = new DarkTextureManager();

        public void Init(InitData initData)
        {
            this.initData = initData;
            controls.Init(initData, this);
        }

        public void Show(Action completeAction)
        {
            // The backdrop sits one unit further along z than LAYER_11, which is the depth
            // ShowDialog gives the panel.
            dark.Create(StandardPositions.LAYER_11 + Vector3.forward);
            Game.GetWindowState().AddWindow(PANEL_NAME);

            // Registered before the transition starts, so it fires when Bring In Forward
            // completes; completeAction may be null.
            GetComponent<UIPanel>().AddTempTransitionDelegate((UIPanelBase p, EZTransition t) => { if (completeAction != null) completeAction.Invoke(); });

            if (Singleton<SoundManager>.GetSingleton(false))
            {
                Singleton<SoundManager>.GetSingleton(false).PlayWindowAppear();
            }
            GetComponent<UIPanel>().StartTransition("Bring In Forward");
        }

        public void Hide(Action<System.Object> completeAction)
        {
            // The window is unregistered and the object destroyed inside the callback, so the
            // dismiss animation plays out first.
            GetComponent<UIPanel>().AddTempTransitionDelegate((UIPanelBase p, EZTransition t) =>
            {
                Game.GetWindowState().RemoveWindow(PANEL_NAME);

                dark.Destroy();

                if (completeAction != null) completeAction.Invoke(null);

                Destroy(gameObject);
            });

            if (Singleton<SoundManager>.GetSingleton(false))
            {
                Singleton<SoundManager>.GetSingleton(false).PlayWindowDisappear();
            }
            GetComponent<UIPanel>().StartTransition("Dismiss Forward");
        }

        public GameObject GetGameObject()
        {
            return gameObject;
        }

        [Serializable]
        public class Controls:IViewControls<InitData>
        {
            public UIButton buyButton;
			public UIButton closeBigButton;
			public UIButton closeSmallButton;

            private InitData data;
            private IGameObject parent;

            public SpriteBase view;
            public SpriteText dialogTitle;
            public SpriteText dialogText;
            public SpriteBase moneyTypeSprite;
            public SpriteText priceText;

            public void Init(InitData data, IGameObject parent)
            {
                this.data = data;
                this.parent = parent;

                buyButton.EnableButton(OnPositiveButton, data.PositiveButtonTitle);
				closeBigButton.EnableButton(OnNegativeButton, data.NegativeButtonTitle);
				closeSmallButton.SetValueChangedDelegate(OnNegativeButton);
                // A missing image falls back to the transparent texture instead of keeping the
                // previous sprite.
                if (data.DialogImage != null)
                {
                    view.SetTex(data.DialogImage);
                }
                else
                {
                    view.SetTex(TexturesHolder.GetTransparentTexture());
                }
                dialogTitle.Text = data.DialogTitle;
                dialogText.Text = data.DialogText;

                // Gold and silver get their currency icons; any other MoneyType shows a
                // transparent icon, while the price text is still filled.
                if (data.MoneyType == MoneyType.gold)
                {
                    moneyTypeSprite.SetTex(TexturesHolder.GetGold2Texture());
                }
                else if (data.MoneyType == MoneyType.silver)
                {
                    moneyTypeSprite.SetTex(TexturesHolder.GetSilverTexture());
                }
                else
                {
                    moneyTypeSprite.SetTex(TexturesHolder.GetTransparentTexture());
                }
                
                priceText.Text = data.Price.ToString();
            }

            public void Reset()
            {

            }

            /// <summary>
            /// parent is the BuyProductDialog passed to Init, cast to its panel interface so that
            /// Hide can carry the action through.
            /// </summary>
            void OnPositiveButton(IUIObject btn)
            {
                ((IHudPanel<InitData>)parent).Hide(data.PositiveAction);
            }

            /// <summary>
            /// Both close buttons route here, so closing either way runs NegativeAction.
            /// </summary>
            void OnNegativeButton(IUIObject btn)
            {
                ((IHudPanel<InitData>)parent).Hide(data.NegativeAction);
            }
        }

        /// <summary>
        /// x 0 and y 120 are used as given; z comes from LAYER_11 to match the backdrop depth set
        /// in Show.
        /// </summary>
        public static void ShowDialog(InitData data)
        {
            GameObject panel = (GameObject)Instantiate(PrefabsHolder.GetBuyProductDialogPrefab(),
                                                                new Vector3(0, 120, StandardPositions.LAYER_11.z), Quaternion.identity);
            panel.GetComponent<BuyProductDialog>().Init(data);
            panel.GetComponent<BuyProductDialog>().Show(null);
        }
    }
}
