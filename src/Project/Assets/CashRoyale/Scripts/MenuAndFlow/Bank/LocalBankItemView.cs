/*
 * Fills a collection-item slot in the local bank with the item's icon, description and price, and
 * wires the buy button. If productId does not resolve to a collection item, the error is logged
 * and the slot stays visible with an unwired button.
 */
using Veltafen.DataResources;
using UnityEngine;
namespace Veltafen
{
	public class LocalBankItemView : BankView
	{
		[SerializeField]private SpriteText descriptionText;
		
		[SerializeField]private Sprite elementIcon;

		private CollectionStoreItem data;

		public override void Init ()
		{
			data = Singleton<GameStoreManager>.GetSingleton (false).GetDataById (productId) as CollectionStoreItem;
			if (data == null) {
				Debug.Log ("Error id = " + productId);
				return;
			}
			elementIcon.SetTex (data.GetTexture ());
			descriptionText.Text = data.GetDescription ();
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
