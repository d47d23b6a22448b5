/*
 * Lays out a user's wishlist across a fixed row of CollectionWishView slots and offers a share
 * button. Init fills the slots in item order and resets the rest. ResetView puts the panel in its
 * offline state: it clears every slot, unhooks share, shows the localized connection message,
 * pushes the slot objects along z and hides the share button. Share builds a request from the
 * stored data, or reports a connection error when Init has never supplied any data.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Veltafen.DataResources;
using Veltafen.Network;

namespace Veltafen
{
    [AddComponentMenu("Game/Collection/Collection Wishlist")]
    public class CollectionWishlist : Singleton<CollectionWishlist>, IGameObject, IDataView<WishlistData>
    {
        public Controls controls;

        public void Init(WishlistData data)
        {
            controls.Init(data, this);
        }

        public void ResetView()
        {
            controls.Reset();
            controls.HideControls();
        }

        public GameObject GetGameObject()
        {
            return gameObject;
        }

        [Serializable]
        public class Controls : IViewControls<WishlistData>
        {
            public CollectionWishView[] views;
            public UIButton shareButton;

            [SerializeField]
            private SpriteText verifyMessageText;

            private WishlistData data;
            private IGameObject parent;

            public void Init(WishlistData data, IGameObject parent)
            {
                this.data = data;
                this.parent = parent;

                List<ICollectionInfo> items = data.GetItems();

                // Example: with 5 views and 3 items, slots 0 to 2 show items and slots 3 and 4 are
                // reset; items beyond views.Length are not shown.
                for (int i = 0; i < views.Length; i++)
                {
                    if (i < items.Count)
                    {
                        views[i].Init(new CollectionWishView.InitData()
                        {
                            UserId = data.GetUserId(),
                            Element = items[i]
                        });
                    }
                    else
                    {
                        views[i].ResetView();
                    }
                }

	            verifyMessageText.Text = string.Empty;
				shareButton.SetValueChangedDelegate(OnShareButton);
            }

            public void Reset()
            {
                foreach (var item in views)
                {
                    item.ResetView();
                }

                shareButton.SetValueChangedDelegate(null);

                verifyMessageText.Text = Localization.GetText("verify_internet_connection");
            }

            public void HideControls()
            {
                for (int i = 0; i < views.Length; i++)
                {
                    // Translate works in the slot's local space here, shifting each slot 200 units
                    // along its own z axis.
                    views[i].gameObject.transform.Translate(new Vector3(0, 0, 200));
                }

                shareButton.Hide(true);
            }

            void OnShareButton(IUIObject btn)
            {
				// data stays null until Init runs, so a list that has only been reset shows the
				// connection error instead of posting.
				if (data != null)
				{	
	                string requestMessage = TextUtils.ReplaceVar(Localization.GetText("wishlist_facebook_request"),
	                                                             "%items%", data.GetFacebookRequestString());
	                Singleton<FacebookController>.GetSingleton(false).PostMessageWithKey(requestMessage, "WISHLIST");
				}
				else
				{
					Singleton<HUDPanel>.GetSingleton(false).ShowInternetConnectionError();
				}
            }
        }
    }
}
