/*
 * Modal dialog with a title, text, icon and two close buttons. Create clones the prefab, fills it
 * with Init and shows it. Show registers the window and places a dark backdrop one unit further
 * along z. Either button hides the dialog and, after the dismiss transition, runs the optional
 * CloseAction and destroys the object.
 */
using System;
using UnityEngine;

namespace Veltafen {
    [RequireComponent(typeof(UIPanel))]
    [AddComponentMenu("Objects/Info icon dialog")]
    public class InfoIconDialog : MonoBehaviour, IPanel, IHudPanel<InfoIconDialog.Data> {
        public const string PANEL_NAME = "INFO_ICON_DIALOG";
        public class Data {
            public string Title {
                get;
                set;
            }

            public string Text {
                get;
                set;
            }

            public Texture2D Icon {
                get;
                set;
            }

            public Action CloseAction {
                get;
                set;
            }
        }

        [SerializeField]private SpriteText titleText;
        [SerializeField]private SpriteText dialogText;

        [SerializeField]
        private SpriteBase iconSprite;
        [SerializeField]
        private UIButton closeBigButton;
        [SerializeField]
        private UIButton closeSmallButton;

        private Data data;
        private DarkTextureManager dark = new DarkTextureManager();

        /// <summary>
        /// Must run before any close button is pressed, since OnClose reads the stored data.
        /// </summary>
        public void Init(Data initData) {
            data = initData;
            titleText.Text = initData.Title;
            dialogText.Text = initData.Text;

            iconSprite.SetTex(initData.Icon);

            // Both buttons share OnClose, so they close the dialog the same way.
            closeBigButton.SetValueChangedDelegate(OnClose);
            closeSmallButton.SetValueChangedDelegate(OnClose);
        }

        public void Show(Action completeAction) {
            Game.GetWindowState().AddWindow(PANEL_NAME);
            // The backdrop sits one unit further along z than the dialog.
            dark.Create(StandardPositions.GetCenterVectorOnZ(this.transform.position.z + 1));
            this.Panel().AddTempTransitionDelegate(delegate(UIPanelBase p, EZTransition t) {
                if (completeAction != null) {
                    completeAction();
                }
            });

            this.Panel().BringInForward();
        }

        public void Hide(Action<object> completeAction) {
            // Runs after the dismiss transition: the window entry and the backdrop go first, then
            // the callback, then the dialog object.
            this.Panel().AddTempTransitionDelegate(delegate(UIPanelBase p, EZTransition t) {
                Game.GetWindowState().RemoveWindow(PANEL_NAME);
                dark.Destroy();
                if (completeAction != null) {
                    completeAction(null);
                }
                Destroy(this.gameObject);
            });
            this.Panel().DismissForward();
        }

        private void OnClose(IUIObject btn) {
            Hide(delegate(object t) {
                // CloseAction is optional; a null one just closes the dialog.
                if (data.CloseAction != null) {
                    data.CloseAction();
                }
            });
        }

        public static void Create(Data data) {

            Debug.Log("Create Info Dialog");

            GameObject nObj = ObjectUtils.CreateGameObject(PrefabsHolder.GetInfoIconDialogPrefab(), 0, 120, -150);
            nObj.GetComponent<InfoIconDialog>().Init(data);
            // Shown with no completion callback; callers react through CloseAction instead.
            nObj.GetComponent<InfoIconDialog>().Show(null);
        }

        private void OnDestroy()
        {
            // Drops the serialized references and the backdrop manager, then asks PrefabsHolder to
            // unload the dialog prefab.
            titleText = null;
            dialogText = null;
            iconSprite = null;
            closeBigButton = null;
            closeSmallButton = null;

            dark = null;

            PrefabsHolder.UnloadInfoIconDialogPrefab();
        }
    }
}
