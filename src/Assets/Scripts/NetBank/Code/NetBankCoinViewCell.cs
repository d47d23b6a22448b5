/*
 * Fills one bank coin cell from the store item that GameStoreManager returns for this cell's
 * productId, and hides the cell if no CoinStoreItem comes back. The amount picks the layout: -1
 * makes the button a free offer-wall entry, 1 makes it an SMS purchase, and any other value shows
 * the amount, an optional bonus and the price. Popular, best-choice, discount and bank-bonus
 * markers are then switched on from the item, and Data hands the item to the BankView base.
 */
namespace Veltafen
{
	using UnityEngine;
	using Game = Veltafen.Game;

	/// <summary> Класс управления одним кусочком монет, показывает доступную
	/// информацию по определённому банковскому товару.
	/// </summary>
	[AddComponentMenu("Bank/Product View")]
	public class NetBankCoinView : BankView
	{
		/// <summary> Кол-во алмазов/золота </summary>
		[SerializeField]
		private SpriteText countText;

		/// <summary> Бонус к покупке </summary>
		[SerializeField]
		private SpriteText additionCountText;
		
		[SerializeField]
		private GameObject stockLabel;
		
		[SerializeField]
		private SpriteText stockBonus;
		
		[SerializeField]
		private GameObject flagBest;
		
		[SerializeField]
		private GameObject flagPopular;

		private Veltafen.CoinStoreItem data;

		public override void Init()
		{
			base.Init();
			// The `as` cast yields null both when the id is unknown and when the item is not a
			// CoinStoreItem, so both cases end in the error branch.
			this.data = Singleton<GameStoreManager>.GetSingleton(false).GetDataById(this.productId) as CoinStoreItem;

			if (this.data == null)
			{
				Debug.LogError("Error id = " + this.productId);
				this.gameObject.SetActive(false);
				return;
			}
			
			// An amount of -1 marks an offer-wall entry, which gets its own button handler instead
			// of a price.
			if (this.data.getAmount() == -1)
			{
				this.countText.Text = string.Empty;
				this.additionCountText.Text = "Supersonic offer wall";
				this.buyButton.Text = "FREE";
				this.buyButton.SetValueChangedDelegate(this.OnOffer);
			}
			else
			{
				// An amount of 1 marks an SMS purchase; no handler is attached here, so the button
				// keeps whatever it already had.
				if (this.data.getAmount() == 1)
				{
					this.countText.Text = string.Empty;
					this.additionCountText.Text = "Buy for fortumo service";
					this.buyButton.Text = "SMS";
				}
				else
				{
					this.countText.Text = this.data.getAmount().ToString();
				
					if (this.data.GetAddition() == 0)
					{
						additionCountText.Text = string.Empty;
					}
					else
					{
						// For example, an addition of 50 shows " + 50" next to the amount.
						this.additionCountText.Text = " + " + this.data.GetAddition();
					}
				
					// With price "0.99" and currency "USD" the button reads "0.99 USD"; with an
					// empty currency it reads just "0.99".
					if (this.data.getCurrencyType() == string.Empty)
					{
						this.buyButton.Text = this.data.getPrice();
					}
					else
					{
						this.buyButton.Text = this.data.getPrice() + " " + this.data.getCurrencyType();
					}
				}

			}
			
			// These markers are only ever switched on here, so their hidden state has to come from
			// the prefab.
			if (this.data.IsMostPopular())
			{
				flagPopular.SetActive(true);
			}
			
			if (this.data.IsBestChoice())
			{
				flagBest.SetActive(true);
			}
			
			if (this.data.IsDiscount())
			{
				stockLabel.SetActive(true);
			}
			
			if (this.data.IsBankBonus())
			{
				stockBonus.gameObject.SetActive(true);
				// For example, a BankBonus of 20 shows "+ 20".
				stockBonus.Text = "+ " + this.data.BankBonus;
			}
		}
		
		private void OnOffer(IUIObject btn)
		{
			Singleton<GameStoreManager>.GetSingleton(false).ShowOfferWall("Supersonic_Offer");
		}


		protected override GameStoreItem Data
		{
			get { return this.data; }
		}
	}
}
