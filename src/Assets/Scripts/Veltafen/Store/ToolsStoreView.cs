/*
 * Displays one tool in the store and sends its buy button to a StoreToolElementTransaction. Init
 * passes the item to the nested Controls, which writes the name, description and price, sets the
 * tool texture and a gold or silver icon, and hooks up the button. OnBuy reaches the transaction
 * through the parent view, and ResetView hands off to the base Controls reset.
 */
using Veltafen.DataResources;
using UnityEngine;

namespace Veltafen
{
    /// <summary>
    /// Класс описывающий показ одного инструмента в магазине
    /// </summary>
    [AddComponentMenu("Game/Store/Tool Store View")]
    public class ToolsStoreView : MonoBehaviour, IGameObject, ITransactionHolder<IStoreElementData>, IDataView<IStoreElementData>
    {
        public Controls controls;

        /// <summary>
        /// Each view creates its own transaction instance, which GetTransaction returns for every
        /// purchase from this view.
        /// </summary>
        private ITransaction<IStoreElementData> transaction = new StoreToolElementTransaction();

        /// <summary>
        /// Инициализация показа игрового инструмента в магазине
        /// </summary>
        /// <param name="data">Игровой инструмент</param>
        public void Init(IStoreElementData data)
        {
            this.controls.Init(data, this);
        }

        /// <summary>
        /// Сброс показа инструмента и установка базовых значений
        /// </summary>
        public void ResetView()
        {
            this.controls.Reset();
        }

        /// <summary>
        /// Получения ссылки на игровой объект 
        /// </summary>
        /// <returns>Игровой объект вида инструмента</returns>
        public GameObject GetGameObject()
        {
            return this.gameObject;
        }

        /// <summary>
        /// Возвращает класс транзакции покупки игрового инструмента
        /// </summary>
        /// <returns>Класс транзакции покупки игрового инструмента</returns>
        public ITransaction<IStoreElementData> GetTransaction()
        {
            return this.transaction;
        }

        [System.Serializable]
        public class Controls : StoreViewControls<IStoreElementData>
        {
            public override void Init(IStoreElementData data, IGameObject parent)
            {
                this.data = data;
                // The parent is the ToolsStoreView that owns these controls; OnBuy depends on it
                // to find the transaction.
                this.parent = parent;
                this.nameText.Text = data.GetName();
               
                this.descriptionText.Text = data.GetDescription();
                this.priceText.Text = data.GetPrice().ToString();
                
                this.viewSprite.SetTexture(data.GetTexture());

                // The UV rect (0, 0, 1, 1) maps the whole texture onto the sprite.
                this.viewSprite.SetUVs(new Rect(0, 0, 1, 1));

                // Any money type other than gold gets the silver icon.
                if (data.GetMoneyType() == MoneyType.gold)
                {
                    this.moneySprite.SetTexture(TexturesHolder.GetGoldTexture());
                    this.moneySprite.SetUVs(new Rect(0, 0, 1, 1));
                }
                else
                {
                    this.moneySprite.SetTexture(TexturesHolder.GetSilverTexture());
                    this.moneySprite.SetUVs(new Rect(0, 0, 1, 1));
                }

                this.buyButton.SetValueChangedDelegate(OnBuy);
            }

            /// <summary>
            /// The cast succeeds because Init receives the owning ToolsStoreView, which implements
            /// ITransactionHolder; the item bought is the one from the last Init.
            /// </summary>
            private void OnBuy(IUIObject btn)
            {
                ((ITransactionHolder<IStoreElementData>)this.parent).GetTransaction().Transaction(this.data);
            }

            public override void Reset()
            {
                base.Reset();
            }
        }
    }
}
