/*
 * Shows a modal message box with positive and negative buttons, and runs the matching caller
 * action only after the panel has finished dismissing. Create instantiates the prefab, fills it
 * with Init and calls Show. Show registers the window by name, places a dark backdrop one unit
 * further along z than the panel, and plays the bring-in transition. Either button, or the small
 * close button acting as negative, calls Hide. Hide's transition callback unregisters the window,
 * removes the backdrop, runs the action and destroys the panel.
 */
using UnityEngine;
using System;

namespace Veltafen
{
    [AddComponentMenu("Game/Dialogs/Action Message Box Panel")]
    public class ActionMessageBoxPanel : MonoBehaviour, IPanel, IHudPanel<ActionMessageBoxPanel.Data>
    {
        public const string PANEL_NAME = "ACTION_MESSAGE_BOX_PANEL";

        public class Data
        {
            public string DialogText { get; set; }
            public string PositiveButtonTitle { get; set; }
            public string NegativeButtonTitle { get; set; }

            public Action PositiveAction { get; set; }
            public Action NegativeAction { get; set; }
        }

        private Data iData;

        [SerializeField]
        private SpriteText panelText;
        [SerializeField]
        private UIButton positiveButton;
        [SerializeField]
        private UIButton negativeButton;
        [SerializeField]
        private UIButton closeSmallButton;

        private DarkInSearchTextureManager dark = new DarkInSearchTextureManager();
        public void Init(Data data)
        {
            iData = data;

            panelText.Text = data.DialogText;
            positiveButton.Text = data.PositiveButtonTitle;
            negativeButton.Text = data.NegativeButtonTitle;
            positiveButton.SetValueChangedDelegate(OnPositiveButton);
            negativeButton.SetValueChangedDelegate(OnNegativeButton);
            closeSmallButton.SetValueChangedDelegate(OnNegativeButton);
        }

        /// <summary>
        /// The action runs inside the Hide callback, so it fires after the panel has left the view;
        /// a null action is skipped.
        /// </summary>
        void OnPositiveButton(IUIObject btn)
        {
            Hide((t) =>
            {
                if (iData.PositiveAction != null)
                    iData.PositiveAction();
            });
        }

        void OnNegativeButton(IUIObject btn)
        {
            Hide((t) =>
            {
                if (iData.NegativeAction != null)
                    iData.NegativeAction();
            });
        }
        public void Show(Action completeAction)
        {
            Game.GetWindowState().AddWindow(PANEL_NAME);
            dark.Create(StandardPositions.GetCenterVectorOnZ(transform.position.z + 1f));
            // The delegate is added before BringInForward so that it catches the end of that
            // transition.
            this.Panel().AddTempTransitionDelegate((UIPanelBase p, EZTransition t) => { if (completeAction != null) completeAction(); });

            if (Singleton<SoundManager>.GetSingleton(false))
            {
                Singleton<SoundManager>.GetSingleton(false).PlayWindowAppear();
            }
            this.Panel().BringInForward();
        }

        public void Hide(Action<System.Object> completeAction)
        {
            // Cleanup waits for the end of the transition, because destroying the object here
            // would cut the dismiss animation short.
            this.Panel().AddTempTransitionDelegate((UIPanelBase p, EZTransition t) =>
            {
                Game.GetWindowState().RemoveWindow(PANEL_NAME);
                dark.Destroy();

                if (completeAction != null) completeAction(null);

                Destroy(gameObject);
            });

            if (Singleton<SoundManager>.GetSingleton(false))
            {
                Singleton<SoundManager>.GetSingleton(false).PlayWindowDisappear();
            }
            this.Panel().DismissForward();
        }

        public static void Create(Data data)
        {
            GameObject actionMessageBoxPanel = ObjectUtils.CreateGameObject(PrefabsHolder.GetActionMessageBoxPanelPrefab(), 0, 120, -90);
            actionMessageBoxPanel.GetComponent<ActionMessageBoxPanel>().Init(data);
            actionMessageBoxPanel.GetComponent<ActionMessageBoxPanel>().Show(null);
        }

        /// <summary>
        /// Runs after Hide's callback destroys the panel, or on any other destruction, and unloads
        /// the shared prefab each time.
        /// </summary>
        public void OnDestroy()
        {
            dark = null;

            panelText = null;
            positiveButton = null;
            negativeButton = null;
			closeSmallButton = null;

            PrefabsHolder.UnloadActionMessageBoxPanelPrefab();
        }
    }
}
