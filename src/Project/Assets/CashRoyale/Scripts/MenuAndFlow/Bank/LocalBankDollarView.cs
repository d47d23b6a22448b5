/*
 * Fills a currency-pack slot in the local bank with the amount, an optional bonus and the price.
 * If productId does not resolve to a dollar item, the error is logged and the slot is hidden.
 */
using Veltafen.DataResources;
using UnityEngine;
namespace Veltafen
{
	[AddComponentMenu("Bank/Product View")]
	public class LocalBankDollarView : BankView
	{
		[SerializeField]private SpriteText countText;
		
		[SerializeField]private SpriteText additionCountText;

		private DollarStoreItem data;

		/// <summary>
		/// This does not call base.Init; the button is wired only after the lookup succeeds.
		/// </summary>
		public override void Init ()
		{
			data = Singleton<GameStoreManager>.GetSingleton (false).GetDataById (productId) as DollarStoreItem;
			if (data == null) {
				Debug.LogError ("Error id = " + productId);
				gameObject.SetActive (false);
				return;
			}
			countText.Text = data.getAmount ().ToString ();
			// For example, an amount of 100 with an addition of 20 shows "100" and " + 20"; an
			// addition of 0 leaves the bonus label empty.
			if (data.GetAddition () == 0) {
				additionCountText.Text = string.Empty;
			} else {
				additionCountText.Text = " + " + data.GetAddition ().ToString ();
			}
			buyButton.Text = data.getPrice ().ToString ();
			buyButton.SetValueChangedDelegate (OnBuyButton);
		}

		protected override GameStoreItem Data {
			get {
				return data;
			}
		}
	}
}
