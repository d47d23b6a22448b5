/*
 * Enables the settings button only once the manual is completed. A click on the enabled button
 * opens the settings panel only when no other window is open.
 */
using UnityEngine;
using Veltafen;

namespace Veltafen {
    [AddComponentMenu("Search/Settings Button")]
    public class SettingsButton : MonoBehaviour {
        void Start () {
			if (!Game.GetManualManager().IsManualCompleted()) {
				GetComponent<UIButton>().controlIsEnabled = false;
			}	
			else {			
            	GetComponent<UIButton>().SetValueChangedDelegate(OnClick);
			}
        }   

        void OnClick(IUIObject btn) {
            if (!Game.GetWindowState().ExistWindows())
                SettingsPanel.Create();
        }
				
    }
} // namespace end
