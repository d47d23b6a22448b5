/*
 * Base for the offer tiles shown in bank and purchase panels. Init looks up offerId and records
 * the entry point, and OnBuyOffer handles the button press.
 */
using Veltafen.DataResources;
using UnityEngine;
namespace Veltafen
{
	public abstract class OfferView : MonoBehaviour
	{
		public string offerId;
		
		public SpriteText offerName;
		
		public SpriteBase offerIcon;
		
		public UIButton buyOfferButton;

		protected OfferPackStoreItem offerPack;
		public abstract void Init (string entryPoint);

		/// <summary>
		/// Stays empty until Init finds the offer pack.
		/// </summary>
		protected string entry_point = string.Empty;
		protected abstract void OnBuyOffer (IUIObject btn);
	}
}
