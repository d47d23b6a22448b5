/*
 * Empty full-screen panel that counts as an open window from Show until its dismiss transition
 * ends, then destroys itself.
 */
using System;
using UnityEngine;

namespace Veltafen {
    public class FullscreenColliderPanel : MonoBehaviour, IPanel, IHudPanel<object> {

        public const string PANEL_NAME = "FULL_SCREEN_COLLIDER_PANEL";

        public void Init(object initData) {
        }

        public void Show(Action completeAction) {
            // Registered before the transition starts, so window checks see it at once.
            Game.GetWindowState().AddWindow(PANEL_NAME);

            this.Panel().AddTempTransitionDelegate(delegate(UIPanelBase p, EZTransition t) {
                if (completeAction != null) {
                    completeAction();
                }
            });

            this.Panel().BringInForward();
        }

        public void Hide(Action<object> completeAction) {
            // Unregistering, the callback and destruction all wait for the dismiss transition; the
            // callback gets null.
            this.Panel().AddTempTransitionDelegate(delegate(UIPanelBase p, EZTransition t) {
                Game.GetWindowState().RemoveWindow(PANEL_NAME);

                if (completeAction != null) {
                    completeAction(null);
                }
                Destroy(this.gameObject);
            });
            this.Panel().DismissForward();
        }
    }
}
