/*
 * A purchasable pack of offer elements with a real-money price and an app store id; GiveAll grants
 * each element in list order. The display name is a localization key resolved on every GetName
 * call, and the texture is loaded on request through Utils.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Veltafen.DataResources
{
	public class OfferPack
	{
		private string offerPackId;
		private string name;
		private float realPrice;
		private string appStoreId;
		private List<OfferElement> offerElements;
		private string texturePath;
		private Texture2D texture;
		
		public OfferPack (string offerPackId, string name, float realPrice, string appStoreId, List<OfferElement> offerElements, string texturePath)
		{
			this.offerPackId = offerPackId;
			this.name = name;
			this.realPrice = realPrice;
			this.appStoreId = appStoreId;
			this.offerElements = offerElements;
			this.texturePath = texturePath;
		}
		
		
		public void GiveAll()
		{
			foreach(OfferElement element in offerElements)
			{
				element.Give();
			}
		}
		
		public Texture2D GetTexture()
		{
			// The field is passed by reference, so whatever Utils.LoadTexture leaves in it is what
			// gets returned.
			Utils.LoadTexture(ref texture, texturePath);
			return texture;
		}
		
		public string GetOfferPackId() { return offerPackId; }
		
		public string GetName() { return Localization.GetText(name); }
		
		public float GetRealPrice() { return realPrice; }
		
		public string GetAppStoreId() { return appStoreId; }
		
		public List<OfferElement> GetOfferElements() { return offerElements; }
	}
}
