/*
 * Panel showing one note that closes through the accept button or a tap on its back collider,
 * passing CloseAction to Hide either way. Create shows it first and wires the back collider only
 * in the show callback, so back-collider taps before the show completes do nothing.
 */
using System;
using UnityEngine;

namespace Veltafen {
    [AddComponentMenu("MS/Note Panel")]
    public class NotePanel : BasePanel<NotePanel.Data> {
        public class Data {
            public string Text {
                get;
                set;
            }

            public System.Action<object> CloseAction {
                get;
                set;
            }
        }

        [SerializeField]
        private ControlBase noteText;
        public UIButton acceptButton;

        [SerializeField]
        private BoxCollider backCollider;

        private bool touched = false;

        public override string GetPanelName() {
            return "NOTE_PANEL";
        }

        public override void Init(Data initData) {
            // The base call runs first, before GetPanelData is read.
            base.Init(initData);
            noteText.Text = GetPanelData().Text;

            acceptButton.SetValueChangedDelegate(delegate(IUIObject btn) {
                Hide(GetPanelData().CloseAction);
            });
        }

        public void InitBackCollider() {
            backCollider.GetComponent<InputHandler>().RegisterAction(delegate(Vector2 pos) {
                // Only a hit on the back collider itself counts, matched by its name.
                if (SceneUtils.MainCameraRaycastName(pos) == backCollider.name
                    && !touched) {
                    // touched lets the back-collider tap hide the panel at most once.
                    touched = true;
                    Hide(GetPanelData().CloseAction);
                }
            });
        }

        public static void Create(Data d) {
            GameObject nObj = ObjectUtils.CreateGameObject(PrefabsHolder.GetNotePanelPrefab(), 0, 120, -60);
            nObj.GetComponent<NotePanel>().Init(d);
            nObj.GetComponent<NotePanel>().Show(delegate() {
                nObj.GetComponent<NotePanel>().InitBackCollider();
            });
        }
    }
}
