/*
 * A modal panel for writing a wall message to another player. Show registers the window name, dims
 * the background, plays a sound and runs the bring-in transition. Hide runs the dismiss
 * transition; when it ends, it unregisters the window, removes the dim, calls the caller's
 * callback and destroys the panel object, so each panel serves one show-hide cycle. Controls.Init
 * must receive the target user before sending, since OnSendButton reads that user's id. A
 * non-empty trimmed message is posted through NetworkSystem behind a wait object and the panel
 * closes. An empty message closes the panel and then shows a warning.
 */
using System;
using Veltafen.Data;
using Veltafen.DataResources;
using Veltafen.Network;
using UnityEngine;

namespace Veltafen
{
    /// <summary>
    /// UIPanel is required because Show and Hide fetch it for every transition.
    /// </summary>
    [AddComponentMenu("Network/Send Message Panel"), RequireComponent(typeof(UIPanel))]
    public class SendMessagePanel : MonoBehaviour, IPanel, IGameObject, IHudPanel<UserData>
    {
        /// <summary>
        /// Name under which the panel is added to and removed from the window state.
        /// </summary>
        public const string PANEL_NAME = "SEND_MESSAGE_PANEL";

        [System.Serializable]
        public class Controls : IViewControls<UserData>
        {
            public UIButton closeButton;

            public UITextField inputField;

            public UIButton sendButton;

            private UserData data;
            
            private IGameObject parent;

            public void Init(UserData data, IGameObject parent)
            {
                this.data = data;
                this.parent = parent;
                
                closeButton.SetValueChangedDelegate(OnCloseButton);
                sendButton.SetValueChangedDelegate(OnSendButton);
                
                // Clears any previous text and hooks the length limit to every change.
                inputField.Text = string.Empty;
                inputField.SetValueChangedDelegate(OnInputText);
            }

            public void Reset()
            {
                
            }

            private void OnCloseButton(IUIObject btn)
            {
                ((IHudPanel<UserData>) parent).Hide(null);
            }

            /// <summary>
            /// Cuts the text to 150 characters on each change; e.g. pasting 160 characters keeps
            /// the first 150.
            /// </summary>
            private void OnInputText(IUIObject txt)
            {
                if (inputField.Text != null && inputField.Text.Length > 150)
                {
                    inputField.Text = inputField.Text.Substring(0, 150);
                }
            }

            /// <summary>
            /// Trimming first makes whitespace-only input count as empty. The wait object sits at
            /// the panel's z so it layers with the panel, and its callbacks are tied to a temporary
            /// WallEntryAddedHandler. The panel closes right after the request is sent, without
            /// waiting for the result.
            /// </summary>
            private void OnSendButton(IUIObject btn)
            {
                string message = inputField.Text.Trim();
            
                if (!string.IsNullOrEmpty(message))
                {
                    GameObject waitOp = (GameObject)UnityEngine.Object.Instantiate(PrefabsHolder.GetWaitOperationObjectPrefab(),
                        new Vector3(0.0f, 0.0f, parent.GetGameObject().transform.position.z), Quaternion.identity);
                    waitOp.AddComponent<WallEntryAddedHandler>().RegisterAction((we) =>
                    {
                        waitOp.GetComponent<WaitOperationObject>().OnSuccess();
                    }, () => 
                    {
                        waitOp.GetComponent<WaitOperationObject>().OnFail();
                    });
                    
                    Action addMessageSuccess = () => { Debug.Log("message added"); };
                    Action addMessageError = () => { Debug.Log("message failed"); };

                    NetworkSystem.Instance.AddWallMessage(data.GetId(), Game.StorageManager.GetUserManager().GetPlayerId(),
                        message);

                    waitOp.GetComponent<WaitOperationObject>().Init(addMessageSuccess, addMessageError, null, 30f);
                
                    OnCloseButton(null);
                
                    return;
                }
            
                ((IHudPanel<UserData>)parent).Hide((t) =>
                {
                    MessageBoxPanel.Data data = new MessageBoxPanel.Data()
                    {
                        PositiveButtonTitle = DataResources.Localization.GetText("btn_ok"),
                        Message = DataResources.Localization.GetText("empty_message_warning"),
                        PositiveButtonAction = null,
                        CloseButtonAction = null
                    };
                    MessageBoxPanel.Create(data);
                });   
            }
        }

        public Controls controls;

        /// <summary>
        /// Dim layer created in Show one unit behind the panel on z and destroyed when Hide's
        /// transition completes.
        /// </summary>
        private DarkTextureManager dark = new DarkTextureManager();

        public void Init(UserData initData)
        {
            controls.Init(initData, this);
        }

        public void Show(Action completeAction)
        {
            Game.GetWindowState().AddWindow(PANEL_NAME);
            dark.Create(StandardPositions.GetCenterVectorOnZ(transform.position.z + 1));
            // The delegate is added before the transition starts, so completeAction runs when the
            // bring-in transition ends.
            GetComponent<UIPanel>().AddTempTransitionDelegate((p, t) =>
            {
                if (completeAction != null)
                {
                    completeAction();
                }
            });
            if (Singleton<SoundManager>.GetSingleton(false))
            {
                Singleton<SoundManager>.GetSingleton().PlayWindowAppear();
            }
            GetComponent<UIPanel>().StartTransition("Bring In Forward");
        }

        public void Hide(Action<object> completeAction)
        {
            GetComponent<UIPanel>().AddTempTransitionDelegate((p, t) =>
            {
                Game.GetWindowState().RemoveWindow(PANEL_NAME);
                dark.Destroy();

                if (completeAction != null)
                {
                    completeAction(null);
                }
                
                // Runs after completeAction, so the caller's callback still sees the panel object.
                Destroy(gameObject);
            });
            if (Singleton<SoundManager>.GetSingleton(false))
            {
                Singleton<SoundManager>.GetSingleton().PlayWindowDisappear();
            }
            GetComponent<UIPanel>().StartTransition("Dismiss Forward");
        }

        public GameObject GetGameObject()
        {
            return gameObject;
        }
    }
}
