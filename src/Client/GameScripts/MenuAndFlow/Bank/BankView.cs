/*
 * Base for one product slot in the bank screen. Init wires the buy button to OnBuyButton, which
 * hands the subclass's Data to the store manager's PurchaseItem, so Data must be set before the
 * button is pressed.
 */
using Veltafen.DataResources;
using UnityEngine;
namespace Veltafen
{
	public abstract class BankView : MonoBehaviour
	{
		[SerializeField]protected UIButton buyButton;
		
		[SerializeField]protected string productId;

		public string ID {
			get {
				return productId;
			}
		}

		public void setActiveButton (bool state)
		{
			buyButton.controlIsEnabled = state;
		}

		public virtual void Init ()
		{
			buyButton.SetValueChangedDelegate (OnBuyButton);
		}

		protected void OnBuyButton (IUIObject btn)
		{
            Singleton<GameStoreManager>.GetSingleton(false).PurchaseItem(Data);
		}
        protected abstract GameStoreItem Data { get; }
	}
}
