/*
 * Shows one entry on a wall with an optional delete button. Unlike FriendWallEntryView, the
 * sender's details are looked up in the friends list by sender id. For request entries, the
 * message is replaced by a localized template naming the requested item. The delete button is live
 * only when the wall belongs to the player; otherwise it is disabled and its object deactivated,
 * and OnEnable repeats this. Deleting passes the stored entry to NetworkSystem.RemoveWallMessage.
 */
using Veltafen.Data;
using Veltafen.DataResources;
using Veltafen.Network;
using UnityEngine;

namespace Veltafen
{
    [AddComponentMenu("Network/Wall/Wall Entry View")]
    public class WallEntryView : MonoBehaviour, IGameObject, IDataView<IWallEntry>
    {
        [System.Serializable]
        public class Controls : IViewControls<IWallEntry>
        {
            public WallEntrySenderView senderView;

            public WallEntryWishView wishView;

            public SpriteText message;

            public UIButton deleteButton;

            private IWallEntry data;
            
            private IGameObject parent;

            public void Init(IWallEntry data, IGameObject parent)
            {
                this.data = data;
                this.parent = parent;

                // The lookup result goes straight to senderView.Init, which clears the name and
                // icon when it receives null.
                UserData ud = NetworkSystem.Instance.GetFriendsManager().GetFriend(data.GetSenderId());

                senderView.Init(ud);
                message.Text = data.GetMessage().GetText();

                if (data.GetEntryType() == EntryType.Private)
                {
                    wishView.Init(null);
                }
                else if (data.GetEntryType() == EntryType.Request)
                {
                    RequestWallEntry rwe = (RequestWallEntry) data;

                    // DeleteRequest is called with the entry before the wish view is reinitialized
                    // with the new InitData.
                    wishView.DeleteRequest(data);
                    
                    wishView.Init(new WallEntryWishView.InitData()
                    {
                        EntryId = rwe.GetEntryId(),
                        WallId = rwe.GetWallId(),
                        SenderId = data.GetSenderId(),
                        SenderName = data.GetSenderName(),
                        SenderLevel = data.GetSenderLevel(),
                        SenderAvatar = data.GetSenderAvatar(), 
                        Request = new ItemRequest(rwe.GetRequestItem(), rwe.GetStatus())
                    });

                    // The item name key is the item's game id with "_name" appended; e.g. game id
                    // "key" looks up "key_name", whose text replaces %element% in the template.
                    string message = TextUtils.ReplaceVar(Localization.GetText("s4_give_me_element"), "%element%",  Localization.GetText(rwe.GetRequestItem().GetGameId() + "_name"));
                    this.message.Text = message;
                }

                // The player owns the wall when its wall id equals the player id; only then is the
                // delete handler bound.
                if (data.GetWallId() == Game.StorageManager.GetUserManager().GetPlayerId())
                {
                    deleteButton.SetValueChangedDelegate(OnDeleteMessageButton);
                }
                else
                {
                    deleteButton.DisableButton();
                    deleteButton.gameObject.SetActiveRecursively(false);
                }
            }

            public void DisableDeleteButton()
            {
                deleteButton.DisableButton();
                deleteButton.gameObject.SetActiveRecursively(false);
            }
            
            public void Reset()
            {
                senderView.ResetView();
                
                if (wishView.gameObject.active)
                {
                    wishView.ResetView();
                }
                
                message.Text = string.Empty;
                // Clears the delete handler so a reused view cannot delete the previous entry.
                deleteButton.SetValueChangedDelegate(null);
            }

            private void OnDeleteMessageButton(IUIObject btn)
            {
                NetworkSystem.Instance.RemoveWallMessage(data);
            }
        }

        public Controls controls;

        private IWallEntry initData; 

        public void Init(IWallEntry data)
        {
            initData = data;
            controls.Init(data, this);
        }

        /// <summary>
        /// Hides the delete button again whenever the view is enabled for someone else's wall,
        /// since reactivating a parent hierarchy can switch the button's object back on.
        /// </summary>
        private void OnEnable()
        {
            if (initData != null && initData.GetWallId() != Game.StorageManager.GetUserManager().GetPlayerId())
            {
                controls.DisableDeleteButton();
            }
        }

        public IWallEntry GetInitData()
        {
            return initData;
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
