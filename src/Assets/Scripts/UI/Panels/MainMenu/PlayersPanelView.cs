/*
 * Shows one other player in a row (name, avatar and level) with an add-friend button that is live
 * only while that player is not yet a friend. PlayersPanel calls Init with one UserData per row
 * and ResetView for unused rows. Pressing add checks the friend limit and records the friend
 * locally and on the server. It updates the counter and tutorial quests and then reinitializes the
 * whole PlayersPanel from the cached random-user list, so every row reflects the new friendship.
 */
using Veltafen.Data;
using Veltafen.DataResources;
using Veltafen.Network;
using UnityEngine;

namespace Veltafen
{
    public class PlayersPanelView : MonoBehaviour, IGameObject, IDataView<UserData>
    {
        [System.Serializable]
        public class Controls : IViewControls<UserData>
        {
            public SpriteText userNameText;

            public SpriteBase userIcon;

            public SpriteText userLevel;

            public UIButton addButton;

            private UserData data;

            private IGameObject parent;

            /// <summary>
            /// Each widget is optional: the checks skip unassigned ones, so a row prefab may leave
            /// out the name, icon, level or button. data must not be null. The button is enabled
            /// and bound only for non-friends; for friends it is disabled and its delegate cleared,
            /// so a reused row keeps no stale handler.
            /// </summary>
            public void Init(UserData data, IGameObject parent)
            {
                this.data = data;
                this.parent = parent;

                if (userNameText)
                {
                    userNameText.Text = data.GetName();
                }

                if (userIcon)
                {
                    userIcon.SetTex(Res.GetAvaManager().GetTexture(data.GetAvatarId()));
                }

                if (userLevel)
                {
                    userLevel.Text = data.GetLevel().ToString();
                }

                if (!NetworkSystem.Instance.GetFriendsManager().IsFriend(data.GetId()))
                {
                    if (addButton)
                    {
                        addButton.controlIsEnabled = true;
                        addButton.SetValueChangedDelegate(OnAddButton);  
                    }
                }
                else
                {
                    if (addButton)
                    {
                        addButton.controlIsEnabled = false;
                        addButton.SetValueChangedDelegate(null);  
                    }
                }
            }

            /// <summary>
            /// Puts the row back into its empty state: blank texts, transparent icon, and a
            /// disabled button with no delegate.
            /// </summary>
            public void Reset()
            {
                if (userNameText)
                {
                    userNameText.Text = string.Empty;
                }

                if (userIcon)
                {
                    userIcon.SetTex(TexturesHolder.GetTransparentTexture());
                }

                if (userLevel)
                {
                    userLevel.Text = string.Empty;
                }

                if (addButton)
                {
                    addButton.controlIsEnabled = false;
                    addButton.SetValueChangedDelegate(null);
                }
            }

            /// <summary>
            /// Uses the same at-or-above limit rule as PlayersPanel. Friendship is checked again
            /// because the row's data may be stale. The local friend list is updated before the
            /// server request, so the following re-Init of PlayersPanel already sees this user as a
            /// friend and disables this row's button.
            /// </summary>
            private void OnAddButton(IUIObject btn)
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
                
                if (!NetworkSystem.Instance.GetFriendsManager().IsFriend(data.GetId()))
                {                    
                    NetworkSystem.Instance.GetFriendsManager().AddFriendFromRandomUser(data.GetId());
                    NetworkSystem.Instance.AddFriend(Game.StorageManager.GetUserManager().GetPlayerId(), data.GetId());
                    // The friends counter goes up by one per add; the MQ00012 controller is
                    // completed only while that quest is running.
                    Game.GetGameCountersManager().IncreaseCounter("AC_N_FRIENDS", 1);
                    Game.GetQuestManager().CompleteTutorialQuests("FRIENDSHIP");
                    if (Game.GetQuestManager().IsRunning("MQ00012")) Game.GetManualManager().GetMQ00012Controller().CompleteQuest();
                    Singleton<PlayersPanel>.GetSingleton().Init(NetworkSystem.Instance.GetFriendsManager().GetRandomUsers());
                }          
            }
        }

        public Controls controls;

        public void Init(UserData data)
        {
            controls.Init(data, this);
        }

        public void ResetView()
        {
            controls.Reset();
        }

        public GameObject GetGameObject()
        {
            return gameObject;
        }
    }
}
