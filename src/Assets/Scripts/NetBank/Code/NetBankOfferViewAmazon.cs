/*
 * Fills a bank cell for an offer pack. It looks up productId as an OfferPackStoreItem and hides
 * the cell if the lookup fails. Otherwise it writes the pack name, the price and one line per pack
 * element, and the buy button sends the pack to PurchaseLocalOffer.
 */
namespace Veltafen
{
	using System.Linq;
	using UnityEngine;
	using Math = System.Math;

	public class NetBankOfferViewAmazon : BankView
	{
		[SerializeField]
		private SpriteText offerNameText;
		
		[SerializeField]
		private SpriteText[] offerElementsTexts;

		private Veltafen.OfferPackStoreItem data;

		public override void Init()
		{
			this.buyButton.SetValueChangedDelegate(this.OnButtonAmazon);
			this.data = Singleton<GameStoreManager>.GetSingleton(false).GetDataById(this.productId) as OfferPackStoreItem;

			if (this.data == null)
			{
				Debug.LogError("Error id = " + this.productId);
				this.gameObject.SetActive(false);
				return;
			}
			
			offerNameText.Text = data.GetName();

			this.buyButton.Text = this.data.getPrice().ToString();

			var elements = data.GetOfferElements();
			// Only min(slots, elements) lines are written, so with 3 elements and 2 slots the
			// third element is not shown, and unused slots keep their prefab text.
			for (int i = 0; i < Math.Min(offerElementsTexts.Length, elements.Count); i++)
			{
				// Each line is the count, a space, then the element name, e.g. "5 " followed by
				// the name.
				offerElementsTexts[i].Text = elements[i].GetCount() + " " + elements[i].GetData().GetName();
			}
		}

		public void OnButtonAmazon(IUIObject d)
		{
			Singleton<GameStoreManager>.GetSingleton(false).PurchaseLocalOffer(data);
		}

		protected override GameStoreItem Data
		{
			get { return this.data; }
		}
	}
}
