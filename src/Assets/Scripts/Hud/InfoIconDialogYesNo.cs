/*
 * Modal yes/no dialog with a title, a message, two labelled buttons and an optional icon. Create
 * clones the prefab, fills it with Init and shows it. The large and the small negative buttons
 * both map to the negative choice. Any choice hides the dialog and, once the dismiss transition
 * ends, runs the matching optional action and destroys the object. The window entry and the dark
 * backdrop are used only while a window state exists.
 */
using System;
using UnityEngine;

namespace Veltafen {
    [AddComponentMenu("Game/Panel/Info Icon Dialog Yes No")]
    [RequireComponent(typeof(UIPanel))]
    public class InfoIconDialogYesNo : MonoBehaviour, IPanel, IHudPanel<InfoIconDialogYesNo.Data> {

        private const string PANEL_NAME = "INFO_ICON_DIALOG_YESNO";

        /// <summary>
        /// A null PositiveAction or NegativeAction just closes the dialog; a null Icon hides the
        /// icon object.
        /// </summary>
        public class Data {
            public string Title {
                get;
                set;
            }

            public string Message {
                get;
                set;
            }

            public string PositiveButtonTitle {
                get;
                set;
            }

            public string NegativeButtonTitle {
                get;
                set;
            }

            public Action PositiveAction {
                get;
                set;
            }

            public Action NegativeAction {
                get;
                set;
            }

            public Texture2D Icon {
                get;
                set;
            }
        }

        [SerializeField]private SpriteText titleText;
        [SerializeField]private SpriteText messageText;
        [SerializeField]private UIButton positiveButton;
        [SerializeField]private UIButton negativeButton;
        [SerializeField]private UIButton negativeSmallButton;

        [SerializeField]
        private SpriteBase icon;

        private Data data;
        private DarkTextureManager dark = new DarkTextureManager();

        public void Init(Data initData) {
            data = initData;
            titleText.Text = initData.Title;
            messageText.Text = initData.Message;
            positiveButton.Text = initData.PositiveButtonTitle;
            negativeButton.Text = initData.NegativeButtonTitle;
            // Init must run before any button press, since the handlers read the stored data.
            positiveButton.SetValueChangedDelegate(OnPositiveButton);
            negativeButton.SetValueChangedDelegate(OnNegativeButton);
            negativeSmallButton.SetValueChangedDelegate(OnNegativeButton);

            if (data.Icon != null) {
                icon.SetTex(data.Icon);
            }
            else {
                // Without an icon, the icon object is deactivated instead of being given a
                // texture.
                icon.gameObject.SetActive(false);
            }
        }

        public void Show(Action completeAction) {
            // Window registration and the backdrop are skipped when there is no window state, so
            // the dialog still opens.
            if (Game.GetWindowState() != null) {
                Game.GetWindowState().AddWindow(PANEL_NAME);
                dark.Create(StandardPositions.GetCenterVectorOnZ(this.transform.position.z + 1));
            }
            this.Panel().AddTempTransitionDelegate(delegate(UIPanelBase p, EZTransition t) {
                if (completeAction != null) {
                    completeAction();
                }
            });

            this.Panel().BringInForward();
        }

        public void Hide(Action<object> completeAction) {
            this.Panel().AddTempTransitionDelegate(delegate(UIPanelBase p, EZTransition t) {
                // If the window state appeared only after Show, RemoveWindow runs for a name never
                // added and dark.Destroy does nothing, because no backdrop instance was made.
                if (Game.GetWindowState() != null) {
                    Game.GetWindowState().RemoveWindow(PANEL_NAME);
                    dark.Destroy();
                }
                if (completeAction != null) {
                    completeAction(null);
                }
                // The dialog object is destroyed after the chosen action runs.
                Destroy(this.gameObject);
            });
            this.Panel().DismissForward();
        }

        private void OnPositiveButton(IUIObject btn) {
            // The action waits for the dismiss transition, so it runs after the window entry is
            // removed.
            Hide(delegate(object t) {
                if (data.PositiveAction != null) {
                    data.PositiveAction();
                }
            });
        }

        private void OnNegativeButton(IUIObject btn) {
            Hide(delegate(object t) {
                if (data.NegativeAction != null) {
                    data.NegativeAction();
                }
            });
        }

        public static void Create(Data d) {
            GameObject nObj = ObjectUtils.CreateGameObject(PrefabsHolder.GetInfoIconDialogYesNoPrefab(), 0, 120, -150);
            nObj.GetComponent<InfoIconDialogYesNo>().Init(d);
            // Shown with no completion callback; results arrive through the Data actions.
            nObj.GetComponent<InfoIconDialogYesNo>().Show(null);
        }

        private void OnDestroy()
        {
            // Drops the serialized references and asks PrefabsHolder to unload the dialog prefab.
            titleText = null;
            messageText = null;
            positiveButton = null;
            negativeButton = null;
            negativeSmallButton = null;
            icon = null;
            PrefabsHolder.UnloadInfoIconDialogYesNoPrefab();
        }

    }
}
