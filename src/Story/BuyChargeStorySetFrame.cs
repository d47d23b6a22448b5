/*
 * Shows the price and currency icon of a story collection's charge item, and buys that item when
 * its button is pressed. Init stores the collection and wires the button. OnBuy passes the charge
 * item to a store transaction. Its completion callback re-initializes the story collection panel
 * singleton with the same collection id, so the panel redraws after the purchase. ResetView clears
 * the handler, the price and the icon.
 */
using UnityEngine;

namespace Veltafen
{
    public class BuyChargeStorySetFrame : MonoBehaviour, IGameObject, IDataView<Veltafen.DataResources.StoryCollectionData>
    {
        [SerializeField] private UIButton buyButton;
        [SerializeField] private SpriteText priceText;
        [SerializeField] private SpriteBase moneyTypeSprite;

        private Veltafen.DataResources.StoryCollectionData data;

        private StoreDifferentElementTransaction transaction = new StoreDifferentElementTransaction();

        public void Init(Veltafen.DataResources.StoryCollectionData data)
        {
            this.data = data;
            buyButton.SetValueChangedDelegate(OnBuy);
            priceText.Text = data.GetChargeItem().GetPrice().ToString();

            // Gold uses the Gold2 texture here; every other money type shows silver.
            if (data.GetChargeItem().GetMoneyType() == Veltafen.DataResources.MoneyType.gold)
            {
                moneyTypeSprite.SetTex(TexturesHolder.GetGold2Texture());
            }
            else
            {
                moneyTypeSprite.SetTex(TexturesHolder.GetSilverTexture());
            }
        }

        public void ResetView()
        {
            buyButton.SetValueChangedDelegate(null);
            priceText.Text = string.Empty;
            moneyTypeSprite.SetTex(TexturesHolder.GetTransparentTexture());
        }

        public GameObject GetGameObject()
        {
            return this.gameObject;
        }

        private void OnBuy(IUIObject btn)
        {
            transaction.Transaction(data.GetChargeItem(), delegate()
            {
                Singleton<StoryCollectionPanel>.GetSingleton().Init(data.GetId());
            });
        }
    }
}
