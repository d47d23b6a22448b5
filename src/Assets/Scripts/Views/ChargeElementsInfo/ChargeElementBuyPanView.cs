/*
 * Shows the price and currency of a charge element and buys it on click. The view forwards Init
 * and ResetView to its serialized Controls. Controls wires the buy button, prints the price, picks
 * the gold or silver icon by money type, and hands the element data to a transaction object when
 * the button is clicked.
 */
using System;
using UnityEngine;
using Veltafen.DataResources;

namespace Veltafen
{
	[AddComponentMenu("Game/Panels/ChargeElementsInfoPanel/Buy Pan")]
	public class ChargeElementBuyPanView : MonoBehaviour, IGameObject, IDataView<Veltafen.DataResources.ChargeElementInfo>
	{
		public ChargeElementBuyPanView.Controls controls;

		public void Init(Veltafen.DataResources.ChargeElementInfo data)
		{
			this.controls.Init(data, this);
		}

		public void ResetView()
		{
			this.controls.Reset();
		}

		public GameObject GetGameObject()
		{
			return base.gameObject;
		}

		[Serializable]
		public class Controls : BaseViewControls<Veltafen.DataResources.ChargeElementInfo>
		{
			public UIButton buyButton;

			public SpriteText priceText;

			public SpriteBase moneySprite;

			/// <summary>
			/// One transaction instance per control set, reused for every click.
			/// </summary>
			private BuyChargeCollectionElementTransaction transaction = new BuyChargeCollectionElementTransaction();

			public override void Init(Veltafen.DataResources.ChargeElementInfo data, IGameObject parent)
			{
				base.Init(data, parent);
				this.buyButton.SetValueChangedDelegate(new EZValueChangedDelegate(this.OnBuy));
				this.priceText.Text = data.GetData().GetPrice().ToString();
				// Any money type other than gold gets the silver icon.
				if (data.GetData().GetMoneyType() == MoneyType.gold)
				{
					this.moneySprite.SetTex(TexturesHolder.GetGold2Texture());
				}
				else
				{
					this.moneySprite.SetTex(TexturesHolder.GetSilverTexture());
				}
			}

			/// <summary>
			/// The handler is cleared as well, so clicks no longer reach OnBuy after a reset.
			/// </summary>
			public override void Reset()
			{
				this.buyButton.SetValueChangedDelegate(null);
				this.priceText.Text = string.Empty;
				this.moneySprite.SetTex(TexturesHolder.GetTransparentTexture());
			}

			private void OnBuy(IUIObject btn)
			{
				Debug.Log("COMPLETE TRANSACTION FOR DATA: " + this.data.GetData().GetId());
				this.transaction.Transaction(this.data.GetData());
			}
		}
	}
}
