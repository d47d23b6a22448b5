/*
 * Offer tile that shows the price with an optional currency suffix and buys through the store
 * manager's PurchaseItem.
 */
using Veltafen.DataResources;
using UnityEngine;
namespace Veltafen
{
	public class OfferViewCommon : OfferView
	{
		public override void Init (string entryPoint)
		{
			offerPack = Singleton<GameStoreManager>.GetSingleton (false).GetDataById (offerId) as OfferPackStoreItem;
			// An unknown offerId leaves the tile empty and the button unwired.
			if (offerPack != null) {
				offerName.Text = offerPack.GetName ();
				offerIcon.SetTex (offerPack.GetTexture ());
				entry_point = entryPoint;
				buyOfferButton.SetValueChangedDelegate (OnBuyOffer);
				// An empty currency type shows the price alone; otherwise the currency is appended
				// after a space.
				if (offerPack.getCurrencyType () == string.Empty) {
					buyOfferButton.Text = offerPack.getPrice ();
				} else {
					buyOfferButton.Text = offerPack.getPrice () + " " + offerPack.getCurrencyType ();
				}
			}
		}

		protected override void OnBuyOffer (IUIObject btn)
		{
			Singleton<GameStoreManager>.GetSingleton (false).PurchaseItem (offerPack);
		}
	}
}
