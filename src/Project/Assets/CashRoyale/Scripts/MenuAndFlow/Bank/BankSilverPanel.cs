/*
 * Fills its slots with silver products on the first Update and never again, because the
 * initialized flag is set before Init runs.
 */
using Veltafen.DataResources;
using UnityEngine;
namespace Veltafen
{
	public class BankSilverPanel : BankPanel
	{
		private bool initialized;

		private void OnEnable ()
		{
			if (Singleton<Bank>.GetSingleton (false).IsVisible ()) {
				
			}
		}

		private void Update ()
		{
			if (!initialized) {
				initialized = true;
				Init (Res.GetBankProductDataManager ().GetProductsOfType (MoneyType.silver));
			}
		}
	}
}
