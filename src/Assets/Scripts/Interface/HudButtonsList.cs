namespace Veltafen {

    using UnityEngine;

    // the HUD's scroll list of buttons
    [RequireComponent(typeof(UIScrollList))]
    public class HudButtonsList : Singleton<HudButtonsList> {

        // the list moves under the tutorial's arrows: they no longer point at their buttons
        public void OnHudButtonDrag() {
            ManualArrow.DestoyAll();
        }
    }

}
