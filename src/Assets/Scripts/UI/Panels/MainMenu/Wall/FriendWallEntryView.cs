/*
 * Shows one wall entry: the sender's name and avatar taken from the entry itself, the message
 * text, and for request entries a wish view describing the requested item and its status. Init
 * stores the entry for GetInitData and passes it to Controls. Controls fills the sender view, sets
 * up the wish view by entry type and sets the message. ResetView blanks the sender view and the
 * message, and blanks the wish view too when its object is active.
 */
using Veltafen.Data;
using Veltafen.DataResources;
using Veltafen.Network;
using UnityEngine;

namespace Veltafen
{
    public class FriendWallEntryView : MonoBehaviour, IGameObject, IDataView<IWallEntry>
    {
        [System.Serializable]
        public class Controls : IViewControls<IWallEntry>
        {
            public WallEntrySenderView senderView;

            public WallEntryWishView wishView;

            public SpriteText message;

            private IWallEntry data;
            
            private IGameObject parent;

            public void Init(IWallEntry data, IGameObject parent)
            {
                this.data = data;
                this.parent = parent;

                UserData ud = NetworkSystem.Instance.GetFriendsManager().GetFriend(data.GetSenderId());

                senderView.Init(data);

                // Private entries pass null to the wish view. Request entries are cast to
                // RequestWallEntry, and their entry id, wall id, sender details and item request
                // with status are copied into InitData. Any other entry type leaves the wish view
                // as it was.
                if (data.GetEntryType() == EntryType.Private)
                {
                    wishView.Init(null);
                }
                else if (data.GetEntryType() == EntryType.Request)
                {
                    RequestWallEntry rwe = (RequestWallEntry) data;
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
                }

                // The text always comes from the entry's message object, including for request
                // entries, so GetMessage must return a non-null value.
                message.Text = data.GetMessage().GetText();
            }
            
            public void Reset()
            {
                senderView.ResetView();

                // The wish view is reset only when its object is active.
                if (wishView.gameObject.active)
                {
                    wishView.ResetView();
                }
                
                message.Text = string.Empty;
            }
        }

        public Controls controls;

        private IWallEntry initData; 

        public void Init(IWallEntry data)
        {
            initData = data;
            controls.Init(data, this);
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
