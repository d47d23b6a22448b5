/*
 * Fills a currency-pack slot in the network bank from the store item for productId, or hides the
 * slot if no such item exists. The amount picks one of three layouts: an offer-wall entry, an SMS
 * purchase, or a count with an optional bonus and a price. Badges for popular, best choice,
 * discount and bank bonus are then switched on from the item's flags.
 */
using Veltafen.DataResources;
using UnityEngine;
namespace Veltafen
{
	[AddComponentMenu("Bank/Product View")]
	public class NetBankDollarView : BankView
	{
		[SerializeField]private SpriteText countText;
		
		[SerializeField]private SpriteText additionCountText;
		
		[SerializeField]private SpriteText stockBonus;
		
		[SerializeField]private GameObject stockLabel;
		
		[SerializeField]private GameObject flagBest;
		
		[SerializeField]private GameObject flagPopular;

		private DollarStoreItem data;

		public override void Init ()
		{
			// This runs first, so the button is wired to OnBuyButton before any branch below can
			// rewire it.
			base.Init ();
			data = Singleton<GameStoreManager>.GetSingleton (false).GetDataById (productId) as DollarStoreItem;
			if (data == null) {
				Debug.LogError ("Error id = " + productId);
				gameObject.SetActive (false);
				return;
			}
			// An amount of -2 makes the slot open the offer wall instead of buying, so the button
			// delegate is reassigned to OnOffer.
			if (data.getAmount () == -2) {
				countText.Text = string.Empty;
				additionCountText.Text = "Native X offer wall";
				buyButton.Text = "FREE";
				buyButton.SetValueChangedDelegate (OnOffer);
			} else if (data.getAmount () == 1) {
				countText.Text = string.Empty;
				additionCountText.Text = "Buy for fortumo service";
				buyButton.Text = "SMS";
			} else {
				countText.Text = data.getAmount ().ToString ();
				Debug.Log (data.getAmount ());
				// For example, an amount of 500 with an addition of 50 shows "500" and " + 50"; an
				// addition of 0 blanks the second label.
				if (data.GetAddition () == 0) {
					additionCountText.Text = string.Empty;
				} else {
					additionCountText.Text = " + " + data.GetAddition ().ToString ();
				}
				if (data.getCurrencyType () == string.Empty) {
					buyButton.Text = data.getPrice ();
				} else {
					buyButton.Text = data.getPrice () + " " + data.getCurrencyType ();
				}
			}
			// These only switch badges on, so a badge must start inactive in the prefab to stay
			// hidden for items without the flag.
			if (data.IsMostPopular ()) {
				flagPopular.SetActive (true);
			}
			if (data.IsBestChoice ()) {
				flagBest.SetActive (true);
			}
			if (data.IsDiscount ()) {
				stockLabel.SetActive (true);
			}
			if (data.IsBankBonus ()) {
				stockBonus.gameObject.SetActive (true);
				stockBonus.Text = "+ " + data.BankBonus.ToString ();
			}
		}
		private void OnOffer (IUIObject btn)
		{
			Singleton<GameStoreManager>.GetSingleton (false).ShowOfferWall ("NativeX_Offer");
		}

		protected override GameStoreItem Data {
			get {
				return data;
			}
		}
	}
}
