/*
 * Prompt for an expired trial. It is registered as window Trial from Awake to OnDestroy, shows
 * Russian or English text, and buys the full application.
 */
using UnityEngine;
using Veltafen.DataResources;

namespace Veltafen {
	public class TrialWindow : MonoBehaviour {
		public UIButton button;
		public SpriteText mainText;
		public SpriteText buttonText;
		void Awake() {
			Game.GetWindowState().AddWindow("Trial");
			button.SetValueChangedDelegate(onButton);

			if (Application.systemLanguage == SystemLanguage.Russian) {
				mainText.Text = "Время пробной версии истекло. Хотите купить полную версию?";
				buttonText.Text = "Купить";
			} else {
				mainText.Text = "Trial version expired. Do you want to purchase full version";
				buttonText.Text = "Purchase Now";
			}
		}

		void onButton(IUIObject btn) {
			MIVIZA_API.buyFullApplication(resultCallback);
		}

		void resultCallback(bool isTrial) {
			// Closes only once the store no longer reports a trial; the isTrial argument is not
			// read.
			if (!MIVIZA_API.StoreIsTrial)
				Destroy(gameObject);
		}

		void OnDestroy() {
			Game.GetWindowState().RemoveWindow("Trial");
		}
	}
}
