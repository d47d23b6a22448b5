/*
 * Shows one wishlist entry as an icon with a delete button, and removes that entry when the button
 * is pressed. Init fills the icon from the entry's texture and hooks up the button. ResetView
 * blanks the slot with the transparent texture, then unhooks and disables the button. A delete
 * removes the item through the network wishlist manager and writes the user's wishlist. It then
 * re-initialises the CollectionWishlist singleton from the updated list, which rebuilds every
 * slot.
 */
using UnityEngine;
using System;
using Veltafen.DataResources;

namespace Veltafen
{
    [AddComponentMenu("Game/Collection/Collection Wish View")]
    public class CollectionWishView : MonoBehaviour, IGameObject, IDataView<CollectionWishView.InitData>
    {
        public Controls controls;

        public void Init(InitData data)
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

        public class InitData
        {
            public long UserId
            {
                get;
                set;
            }

            public ICollectionInfo Element
            {
                get;
                set;
            }
        }

        [Serializable]
        public class Controls : IViewControls<InitData>
        {
            private InitData data;
            private IGameObject parent;

            public SpriteBase icon;
            public UIButton deleteButton;

            public void Init(CollectionWishView.InitData data, IGameObject parent)
            {
                this.data = data;
                this.parent = parent;

                icon.SetTex(data.Element.GetTexture());

                deleteButton.controlIsEnabled = true;
                deleteButton.SetValueChangedDelegate(OnDeleteButton);
            }

            public void Reset()
            {
                icon.SetTex(TexturesHolder.GetTransparentTexture());

                deleteButton.SetValueChangedDelegate(null);
                deleteButton.controlIsEnabled = false;
            }

            /// <summary>
            /// Rebuilding the whole list after a removal moves each later item up one slot, and
            /// CollectionWishlist.Init resets the slot that held the last item.
            /// </summary>
            void OnDeleteButton(IUIObject btn)
            {
                NetworkSystem.Instance.GetWishlistManager().Remove(data.UserId, data.Element.GetId());
                NetworkSystem.Instance.WriteWishlist(data.UserId);

                Singleton<CollectionWishlist>.GetSingleton(false).Init(NetworkSystem.Instance.GetWishlistManager().GetWishlist(data.UserId));
            }
        }
    }
}
