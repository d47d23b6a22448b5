/*
 * In WP8 builds, Start checks the license. A non-trial license does nothing; a trial spawns the
 * TrialWindow prefab if StoreReturnTrialPeriod is true, otherwise it adds a trial step.
 */
using UnityEngine;

namespace Veltafen {
	public class TrialHandler : MonoBehaviour {

		void Start() {
			if (CrSettings.EnableWP8Build)
				LicenseStep();
		}

		void LicenseStep() {
			Debug.Log("License Step. Status Trial = " + MIVIZA_API.StoreIsTrial);
			if (!MIVIZA_API.StoreIsTrial)
				return;

			if (MIVIZA_API.StoreReturnTrialPeriod) {
				GameObject window = Resources.Load("Panels/TrialWindow") as GameObject;
				Instantiate(window);
			} else {
				MIVIZA_API.StoreAddTrialStep();
			}
		}
	}
}
