/*
 * Shows a set of other players in a fixed array of row views, refreshes that list from the network
 * at a set interval, and lets the player add friends by typing a hexadecimal friend code or by
 * sharing their own code by mail. OnStart runs on every OnEnable and once more from the first
 * Update. It registers callbacks on the panel's RandomUsersReceivedHandler and sets up the reload
 * timer. It then either requests fresh users behind a wait object or fills rows from the cached
 * list. Received users go through Init into Controls.Init, which fills one view per user and
 * blanks the rest. A code typed into the text dialog comes back to OnInputFriendCode on the
 * singleton, which parses it and sends an add request unless it is the player's own id.
 */
using System;
using System.Collections.Generic;
using Veltafen.Data;
using Veltafen.DataResources;
using Veltafen.Network;
using UnityEngine;

namespace Veltafen
{
    public class PlayersPanel : Singleton<PlayersPanel>, IGameObject, ITabPanel<List<UserData>>
    {
        /// <summary>
        /// Set by the first Update, so OnStart runs once from there in addition to each OnEnable
        /// call.
        /// </summary>
        private bool initialized = false;

        /// <summary>
        /// Serializable so the row views, buttons and reload widget can be assigned in the
        /// inspector; holds all UI wiring for the panel.
        /// </summary>
        [Serializable]
        public class Controls : IViewControls<List<UserData>>
        {
            public PlayersPanelView[] views;
            public UIButton closeButton;
            public ReloadPlayersSystem reloadPlayerSystem;
            public UIButton inputCodeButton;
            public SpriteText inputCodeText;
            public UIButton facebookButton;
            public UIButton mailButton;
        
            [SerializeField]
            private UIButton twitterButton;
        
            private List<UserData> data;
            private IGameObject parent;

            /// <summary>
            /// Fills as many rows as both the views array and the list allow, then clears the rest;
            /// e.g. 5 views and 3 users fills views 0 to 2 and resets 3 and 4. Also binds the
            /// close, input-code and mail buttons and shows the player's own hex id in the code
            /// label. data must not be null, since its Count is read.
            /// </summary>
            public void Init(List<UserData> data, IGameObject parent)
            {
                this.data = data;
                this.parent = parent;

                for (int i = 0; i < Math.Min(views.Length, data.Count); ++i)
                {
                    views[i].Init(data[i]);
                }
                
                // Starts at data.Count, so when there are more users than views this loop does
                // nothing and the extra users are simply not shown.
                for (int i = data.Count; i < views.Length; ++i)
                {
                    views[i].ResetView();
                }

                closeButton.SetValueChangedDelegate(OnClose);
                inputCodeButton.EnableButton(OnInputCodeButton);
                
                // The player's own id, formatted as hex by GetHexIdString, replaces %code% in the
                // localized label; this is the same text another player types into
                // OnInputFriendCode.
                string codeText = TextUtils.ReplaceVar(Localization.GetText("input_code_text"), "%code%", Game.StorageManager.GetUserManager().GetUser(Game.StorageManager.GetUserManager().GetPlayerId()).GetHexIdString());
                this.inputCodeText.Text = codeText;
                
                mailButton.SetValueChangedDelegate(OnMainButton);

                // Tutorial controllers are notified only while the NetworkPanel is visible.
                if (Singleton<NetworkPanel>.GetSingleton().IsVisible())
                {
                    Game.GetManualManager().GetMQ00010Controller().OnPlayersPanelOpened();
                    Game.GetManualManager().GetMQ00012Controller().OnPlayersPanelOpened();
                }
            }

            public void InitReloadSystem()
            {
                reloadPlayerSystem.Init();
            }

            public void Reset()
            {
                for (int i = 0; i < views.Length; ++i)
                {
                    views[i].ResetView();
                }
            }

            /// <summary>
            /// Closing acts on the NetworkPanel rather than on this panel; the first lookup guards
            /// the Hide call so nothing happens when no live NetworkPanel object is found.
            /// </summary>
            private void OnClose(IUIObject btn)
            {
                if (Singleton<NetworkPanel>.GetSingleton(false))
                {
                    Singleton<NetworkPanel>.GetSingleton().Hide(null);
                }
            }

            /// <summary>
            /// Refuses with a message box when the friend count is at or above the maximum; e.g.
            /// with a maximum of 50 and 50 friends the limit text appears. Otherwise opens a text
            /// field dialog, but only if no window named TEXT_FIELD_DIALOG is already registered,
            /// and routes the entered text to PlayersPanel.OnInputFriendCode.
            /// </summary>
            private void OnInputCodeButton(IUIObject btn)
            {
                int numFriends = NetworkSystem.Instance.GetFriendsManager().GetFriends().Count;
                
                if (numFriends >= NetworkSettings.GetMaxNumberFriends())
                {
                    MessageBoxPanel.Data data = new MessageBoxPanel.Data()
                                      {
                                          Message = DataResources.Localization.GetText("friends_limit_text"),
                                          PositiveButtonTitle = DataResources.Localization.GetText("btn_ok"),
                                          PositiveButtonAction = null,
                                          CloseButtonAction = null
                                      };
                    MessageBoxPanel.Create(data);
                    return;
                }
                
                if (Game.GetWindowState().ExistWindow("TEXT_FIELD_DIALOG")) return;

                // The dialog is instantiated at a fixed position, placed at z -50.
                GameObject dialog = (GameObject)UnityEngine.Object.Instantiate(PrefabsHolder.GetTextFieldDialogPrefab(), new Vector3(0, 120, -50), Quaternion.identity);
                dialog.GetComponent<TextFieldDialog>().Init(new TextFieldDialog.Data()
                {
                    DialogTitle = DataResources.Localization.GetText("input_your_friend_code"), 
                    PositiveButtonText = DataResources.Localization.GetText("add_text"), 
                    NegativeAction = null, 
                    PositiveAction = Singleton<PlayersPanel>.GetSingleton().OnInputFriendCode
                });
                dialog.GetComponent<TextFieldDialog>().Show(null);
            }

            private void OnFacebookButton(IUIObject btn)
            {
            }

            /// <summary>
            /// Builds a mailto URL whose subject and body are already percent-encoded, with the
            /// player's hex id inserted into the body, and hands it to Application.OpenURL.
            /// </summary>
            private void OnMainButton(IUIObject btn)
            {
                string subj = "Sherlock%20Holmes%20Adventure";
                string code = Game.StorageManager.GetUserManager().GetUser(Game.StorageManager.GetUserManager().GetPlayerId()).GetHexIdString();
                string str1 = "Enter%20my%20code%20";
                string str2 = "%20in%20%22Sherlock%20Holmes%20Adventure%22%20and%20become%20my%20friend%21";
                string str3 = "%20https://play.google.com/store/apps/details?id=com.WelvevelGames.SherlockHolmes";
                string str4 = str1 + code + str2 + str3;
                Application.OpenURL("mailto://?subject=" + subj + "&body=" + str4);
            }

            /// <summary>
            /// Removes every tutorial arrow before posting the invite text through the
            /// TwitterController singleton.
            /// </summary>
            private void OnTwitterButton(IUIObject btn)
            {
                ManualArrow.DestoyAll();
                
                TwitterController controller = Singleton<TwitterController>.GetSingleton();
                controller.PostMessage(GetInviteString());
            }
            
            /// <summary>
            /// Substitutes the player's hex id for %code% in the localized invite text, the same
            /// way as the code label in Init.
            /// </summary>
            private string GetInviteString()
            {
                string code = Game.StorageManager.GetUserManager().GetUser(Game.StorageManager.GetUserManager().GetPlayerId()).GetHexIdString();

                string res = TextUtils.ReplaceVar(Localization.GetText("facebook_invite"), "%code%", code);
                return res;
            }
        }

        public Controls controls;

        /// <summary>
        /// Rejects null or whitespace-only input, then parses the text as base 16; e.g. "1A"
        /// becomes 26, while "xyz" throws FormatException and shows the invalid-code message. Makes
        /// sure a FriendCodeAddedHandler exists and registers the callbacks before any request is
        /// sent.
        /// </summary>
        public void OnInputFriendCode(string code)
        {
            if (code == null)
            {
                ShowInvalidCodeMessage();
                return;
            }
            
            if (code.Trim() == string.Empty)
            {
                ShowInvalidCodeMessage();
                return;
            }

            try
            {
                long userId = Convert.ToInt64(code, 16);

                // The handler component is added on first use and reused afterwards, so later
                // codes call RegisterAction on the same component.
                if (!GetComponent<FriendCodeAddedHandler>())
                {
                    gameObject.AddComponent<FriendCodeAddedHandler>();
                }

                GetComponent<FriendCodeAddedHandler>().RegisterAction(FriendCodeAdded, FriendCodeAddedError);
                
                long playerId = Game.StorageManager.GetUserManager().GetPlayerId();
                // When the parsed code equals the player's own id, nothing is sent and no message
                // is shown.
                if (playerId != userId)
                {
                    NetworkSystem.Instance.AddFriendCode(playerId, userId);    
                }
            }
            catch(FormatException)
            {
                ShowInvalidCodeMessage();
                return;
            }
        }

        /// <summary>
        /// Shared by the null, empty and unparsable cases.
        /// </summary>
        private void ShowInvalidCodeMessage()
        {
            var data = new MessageBoxPanel.Data()
                                       {
                                           Message = Localization.GetText("you_input_invalid_code"),
                                           PositiveButtonTitle = Localization.GetText("close_text"),
                                           PositiveButtonAction = null,
                                           CloseButtonAction = null
                                       };
            MessageBoxPanel.Create(data);
        }

        /// <summary>
        /// Success and error callbacks only log; the panel rows are not refreshed here.
        /// </summary>
        private void FriendCodeAdded(UserData data)
        {
            print("you added user: " + data.GetId() + " to friends");
        }

        private void FriendCodeAddedError(int errorCode)
        {
            print("error code: " + errorCode);
        }

        /// <summary>
        /// Called by the panel's RandomUsersReceivedHandler; a successful fetch refills the rows,
        /// and a failure (below) blanks all of them.
        /// </summary>
        private void OnRandomUsersReceived(List<UserData> data)
        {
            Init(data);
        }

        private void OnRandomUsersReceivedFail()
        {
            ResetPanel();
        }

        public void Init(List<UserData> data)
        {
            controls.Init(data, this);
        }

        public bool IsInitialized()
        {
            return initialized;
        }

        public void ResetPanel()
        {
            controls.Reset();
        }

        public GameObject GetGameObject()
        {
            return gameObject;
        }

        private void OnEnable()
        {
            OnStart();
        }

        /// <summary>
        /// Needs a RandomUsersReceivedHandler on the same object, because the GetComponent result
        /// is used directly. When the interval has passed it restamps the update time, creates a
        /// wait object with its own temporary handler and calls GetRandomUsers; otherwise it fills
        /// rows straight from the friends manager's cached random users.
        /// </summary>
        public void OnStart()
        {
            GetComponent<RandomUsersReceivedHandler>().RegisterAction(OnRandomUsersReceived, OnRandomUsersReceivedFail);
            
            controls.InitReloadSystem();
            
            if (IsNeedReloadPlayers())
            {
                // Stamping before the request means that even a failed request waits a full
                // interval before the next automatic attempt, and the countdown restarts at once.
                Game.GetGameState().SetPlayersUpdateTime(DateTime.Now);
                GameObject waitObjectPrefab = (GameObject)Instantiate(PrefabsHolder.GetWaitOperationObjectPrefab(), new Vector3(0.0f, 0.0f, -200.0f), Quaternion.identity);
                WaitOperationObject op = waitObjectPrefab.GetComponent<WaitOperationObject>();
                // This handler only completes or fails the wait object; filling the rows is left
                // to the handler registered on the panel itself.
                waitObjectPrefab.AddComponent<RandomUsersReceivedHandler>().RegisterAction((lst) => { op.OnSuccess(); }, () => { op.OnFail(); });
                op.Init(null, null, null, 30);

                NetworkSystem.Instance.GetRandomUsers();
            }
            else
            {
                Init(NetworkSystem.Instance.GetFriendsManager().GetRandomUsers());
            }
        }
        
        /// <summary>
        /// True only when strictly more than the configured interval in seconds has passed; e.g. an
        /// interval of 600 with the last update 601 seconds ago gives true, exactly 600 gives
        /// false.
        /// </summary>
        private bool IsNeedReloadPlayers()
        {
            TimeSpan diff = DateTime.Now - Game.GetGameState().GetPlayersUpdateTime();

            if (diff.TotalSeconds > NetworkSettings.GetUpdatePlayersInterval())
            {
                return true;
            }

            return false;
        }

        private void Update()
        {
            if (!IsInitialized())
            {
                initialized = true;
                OnStart();
            }
        }

        /// <summary>
        /// Drops the references to the inspector-assigned widgets and then the Controls object
        /// itself when the panel is destroyed.
        /// </summary>
        private void OnDestroy()
        {
            controls.views = null;
            controls.closeButton = null;
            controls.reloadPlayerSystem = null;
            controls.inputCodeButton = null;
            controls.inputCodeText = null;
            controls.facebookButton = null;
            controls.mailButton = null;
            controls = null;
        }
    }
}
