/*
 * A modal panel that grants an hourly silver bonus. Create instantiates the prefab, and Init wires
 * both buttons before Show runs. Show registers the window name, places a dark backdrop, plays a
 * sound and brings the panel in. Taking the bonus resets the HourBonusNotifier timer, adds 250
 * silver and hides the panel. Hide defers cleanup to the end of the dismiss transition, where it
 * unregisters the window, destroys the backdrop and then the GameObject, whose OnDestroy unloads
 * the prefab.
 */
using UnityEngine;


namespace Veltafen
{
    public class HourBonusPanel : Singleton<HourBonusPanel>, IPanel, IHudPanel<object>
    {
        public const string PANEL_NAME = "HOUR_BONUS_PANEL";

        [SerializeField]
        private UIButton takeButton;

        [SerializeField]
        private UIButton closeButton;

        private DarkTextureManager dark = new DarkTextureManager();
        /// <summary>
        /// Guards against repeated taps granting silver twice while the hide transition is still
        /// running.
        /// </summary>
        private bool taken;

        public void Init(object initData)
        {
            takeButton.SetValueChangedDelegate(OnTakeButton);
            closeButton.SetValueChangedDelegate(OnCloseButton);
        }

        public void Show(System.Action completeAction)
        {
            Game.GetWindowState().AddWindow(PANEL_NAME);
            
            // The backdrop sits one unit further along z than the panel: a panel at z -35 from
            // Create gives a backdrop at z -34.
            dark.Create(StandardPositions.GetCenterVectorOnZ(this.transform.position.z + 1f));
            
            // The callback is registered before BringInForward starts the transition.
            this.Panel().AddTempTransitionDelegate(delegate(UIPanelBase p, EZTransition t) {
                if (completeAction != null)
                    completeAction();
            });

			// The sound plays only when GetSingleton returns a SoundManager.
			if (Singleton<SoundManager>.GetSingleton (false)) {
				Singleton<SoundManager>.GetSingleton (false).PlayPanelAppear ();
			}
            this.Panel().BringInForward();
        }

        public void Hide(System.Action<object> completeAction)
        {
            // The window stays registered and the backdrop stays visible until the dismiss
            // transition reports back.
            this.Panel().AddTempTransitionDelegate(delegate(UIPanelBase p, EZTransition t) {
                Game.GetWindowState().RemoveWindow(PANEL_NAME);
                dark.Destroy();
                if (completeAction != null)
                    completeAction(null);
                Destroy(this.gameObject);
            });
            
			if (Singleton<SoundManager>.GetSingleton (false)) {
				Singleton<SoundManager>.GetSingleton (false).PlayPanelDisappear ();
			}
			this.Panel().DismissForward();
        }

        public static void Create()
        {
            GameObject offlineBonusScreen = ObjectUtils.CreateGameObject(PrefabsHolder.GetHourBonusPanelPrefab(),
                                                                         0, 0, -35f);
            // Init must come before Show, so the buttons are wired before the panel appears.
            offlineBonusScreen.GetComponent<HourBonusPanel>().Init(null);
            offlineBonusScreen.GetComponent<HourBonusPanel>().Show(null);
        }
        
        void OnCloseButton(IUIObject btn) {
            Hide(null);
        }

        void OnTakeButton(IUIObject btn) {
            if (taken)
                return;
            // Set before any other step, so a second tap returns at once.
            taken = true;
            Singleton<HourBonusNotifier>.GetSingleton(false).ResetTimer();

            Game.GetPlayerStats().AddSilver(250, false);

            Hide(null);
        }

        void OnDestroy()
        {
            dark = null;
            takeButton = null;
            closeButton = null;
			// The prefab is unloaded here, so the next Create has to obtain it from PrefabsHolder
			// again.
			PrefabsHolder.UnloadHourBonusPanelPrefab();
        }
    }

}
