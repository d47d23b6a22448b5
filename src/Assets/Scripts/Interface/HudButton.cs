/*
 * Registers a UI button with the HUD panel under a chosen button type when enabled, then handles
 * its input: a press or tap clears all manual arrows, and a drag notifies the HUD button list.
 */
namespace Veltafen {

    using UnityEngine;

    public class HudButton : MonoBehaviour {

        /// <summary>
        /// Set per button in the inspector and defaults to inventory; the same value goes to the
        /// panel and to GetHudButtonType.
        /// </summary>
        [SerializeField] HUDPanel.HudButtonType buttonType = HUDPanel.HudButtonType.inventory;

        private void OnEnable() {
            // When no panel instance is returned, registration is skipped, but the input delegate
            // is still set on every enable.
            if (HUDPanel.GetSingleton(false)) {
                HUDPanel.GetSingleton(false).OnHudButtonEnabled(this.buttonType, base.GetComponent<UIButton>());
            }
            base.GetComponent<UIButton>().SetInputDelegate(new EZInputDelegate(OnInput));
        }

        private void OnInput(ref POINTER_INFO ptr) {
            if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS || ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
            {
                ManualArrow.DestoyAll();
            }
            if (ptr.evt == POINTER_INFO.INPUT_EVENT.DRAG)
            {
                HudButtonsList.GetSingleton(false).OnHudButtonDrag();
            }
        }

        public HUDPanel.HudButtonType GetHudButtonType()
        {
            return buttonType;
        }
    }

}
