/*
 * A bundle of offer elements sold as a single pack of amount 1; Give calls each element's Give in
 * list order. name is a localization key that is resolved on every GetName call.
 */
using UnityEngine;
using System.Collections.Generic;
using Veltafen;
using Veltafen.DataResources;


namespace Veltafen
{
	public class OfferPackStoreItem : GameStoreItem {

		private string name;
		private List<OfferElement> offerElements;
		private string texturePath;
		private Texture2D texture;

		public OfferPackStoreItem(string id, string name, string realPrice, string storeId, List<OfferElement> offerElements, string texturePath, bool isReal=true) : base(id, GameStoreItemType.offerPack, storeId, realPrice, 1, isReal) {
			this.name = name;
			this.offerElements = offerElements;
			this.texturePath = texturePath;
		}

		public override void Give (){
			foreach (OfferElement element in offerElements) {
				element.Give ();
			}
		}

		public Texture2D GetTexture()
		{
			// Passes the field by ref so the helper can fill it from texturePath, then returns
			// that field.
			Utils.LoadTexture (ref texture, texturePath);
			return texture;
		}

		public string GetName()
		{
			string result = Veltafen.DataResources.Localization.GetText (name);
			return result;
		}

		public List<OfferElement> GetOfferElements ()
		{
			return offerElements;
		}
	}
}
