/*
 * Offer tile that shows the pack's price as plain text and buys through the store manager's
 * local-offer purchase.
 */
using Veltafen.DataResources;
using UnityEngine;
namespace Veltafen
{
	public class OfferViewAmazon : OfferView
	{
		public override void Init (string entryPoint)
		{
			offerPack = Singleton<GameStoreManager>.GetSingleton (false).GetDataById (offerId) as OfferPackStoreItem;
			// If offerId does not resolve to an offer pack, nothing is filled and the button stays
			// unwired.
			if (offerPack != null) {
				offerName.Text = offerPack.GetName ();
				offerIcon.SetTex (offerPack.GetTexture ());
				entry_point = entryPoint;
				string str = offerPack.getPrice ().ToString ();
				buyOfferButton.Text = str;
				buyOfferButton.SetValueChangedDelegate (OnBuyOffer);
			}
		}

		protected override void OnBuyOffer (IUIObject btn)
		{
			Singleton<GameStoreManager>.GetSingleton (false).PurchaseLocalOffer (offerPack);
		}
	}
}
