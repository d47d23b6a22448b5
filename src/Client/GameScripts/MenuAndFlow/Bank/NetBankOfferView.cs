/*
 * Fills an offer-pack slot in the network bank: the pack name, a price label with an optional
 * currency suffix and one text per pack element. If productId does not resolve to an offer pack,
 * the error is logged and the slot is hidden.
 */
using Veltafen.DataResources;
using System;
using System.Collections.Generic;
using UnityEngine;
namespace Veltafen
{	
	public class NetBankOfferView : BankView
	{
		[SerializeField]private SpriteText offerNameText;
		
		[SerializeField]private SpriteText[] offerElementsTexts;

		private OfferPackStoreItem data;

		public override void Init ()
		{
			base.Init ();

			data = Singleton<GameStoreManager>.GetSingleton (false).GetDataById (productId) as OfferPackStoreItem;
			if (data == null) {
				Debug.LogError ("Error id = " + productId);
				gameObject.SetActive (false);
				return;
			}

			offerNameText.Text = data.GetName ();
			// An empty currency type shows the price alone; otherwise the currency follows the
			// price after a space.
			if (data.getCurrencyType () == string.Empty) {
				buyButton.Text = data.getPrice ();
			} else {
				buyButton.Text = data.getPrice () + " " + data.getCurrencyType ();
			}
			List<OfferElement> oElements = data.GetOfferElements ();
			// Only the shorter of the text array and the element list is filled.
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
