/*
 * Fills an offer-pack slot from the store data for productId: its name, its price on the button
 * and one line per pack element.
 */
using Veltafen.DataResources;
using System;
using System.Collections.Generic;
using UnityEngine;
namespace Veltafen
{
	public class LocalBankOfferView : BankView
	{
		[SerializeField]private SpriteText offerNameText;
		
		[SerializeField]private SpriteText[] offerElementsTexts;

		private OfferPackStoreItem data;

		/// <summary>
		/// This does not call base.Init; the buy delegate is set only after the data lookup
		/// succeeds, so a failed lookup leaves the button unwired and the slot visible.
		/// </summary>
		public override void Init ()
		{
			data = Singleton<GameStoreManager>.GetSingleton (false).GetDataById (productId) as OfferPackStoreItem;
			if (data == null) {
				Debug.Log ("Error id = " + productId);
				return;
			}
			offerNameText.Text = data.GetName ();
			buyButton.SetValueChangedDelegate (OnBuyButton);
			buyButton.Text = data.getPrice ().ToString ();
			List<OfferElement> oElements = data.GetOfferElements ();
			// Only the shorter of the two lists is filled; for example, 3 text fields and 5
			// elements fill 3 lines.
			for (int i=0; i<Math.Min (offerElementsTexts.Length, oElements.Count); i++) {
				offerElementsTexts [i].Text = oElements [i].GetCount ().ToString () + " " + oElements [i].GetData ().GetName ();
			}
		}

		protected override GameStoreItem Data {
			get {
				return data;
			}
		}
	}
}
