/*
 * Shows a wishlist's items in a fixed set of item views and lets the player share the list. Init
 * fills the views and turns on the share button, which calls OnShareButton. ResetView blanks the
 * views, hides and unhooks the button, and shows a connection message. OnShareButton reads the
 * wishlist that Init stores, so Init must run before the button is used.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Veltafen.DataResources;
using Veltafen.Network;

namespace Veltafen
{
	public class AlchemyWishlist : Singleton<AlchemyWishlist>
	{
		public AlchemyWishView[] views;

		public UIButton shareButton;

		[SerializeField]
		private SpriteText verifyMessageText;

		private WishlistData wishlist;

		public void Init(WishlistData wishlist)
		{
			this.wishlist = wishlist;
			List<ICollectionInfo> items = wishlist.GetItems();
			Debug.Log(items);
			// Views are filled in order, and views past the item count are reset, so five views
			// with three items leave the last two blank.
			if (this.views[0] != null)
			{
				Debug.Log(1);
				int i = 0;
				while (i < this.views.Length)
				{
					if (i < items.Count)
					{
						this.views[i].Init(items[i]);
					}
					else
					{
						this.views[i].ResetView();
					}
					i++;
				}
			}
			// Once data arrives, the connection message object is destroyed outright rather than
			// hidden.
			if (this.verifyMessageText != null)
			{
				UnityEngine.Object.Destroy(this.verifyMessageText.gameObject);
			}
			if (this.shareButton != null)
			{
				Debug.Log(2);
				this.shareButton.Hide(false);
				this.shareButton.controlIsEnabled = true;
				this.shareButton.SetValueChangedDelegate(new EZValueChangedDelegate(this.OnShareButton));
			}
			Debug.Log("WishListInit");
		}

		public void ResetView()
		{
			if (this.views[0] != null)
			{
				for (int i = 0; i < this.views.Length; i++)
				{
					this.views[i].ResetView();
					// Translate is relative, so each call moves every view another 200 units along
					// z.
					this.views[i].transform.Translate(new Vector3(0f, 0f, 200f));
				}
			}
			if (this.shareButton != null)
			{
				this.shareButton.controlIsEnabled = false;
				this.shareButton.SetValueChangedDelegate(null);
				this.shareButton.Hide(true);
			}
			if (this.verifyMessageText != null)
			{
				this.verifyMessageText.Text = Veltafen.DataResources.Localization.GetText("verify_internet_connection");
			}
			Debug.Log("WishListClear");
		}

		private void OnShareButton(IUIObject btn)
		{
			if (!Game.GetGameState().IsInputLocked())
			{
				// An empty wishlist shows the connection error instead of posting, and nothing
				// happens while input is locked.
				if (this.wishlist.GetItems().Count > 0)
				{
					string str = TextUtils.ReplaceVar(Veltafen.DataResources.Localization.GetText("wishlist_facebook_request"), "%items%", this.wishlist.GetFacebookRequestString());
					Singleton<FacebookController>.GetSingleton(false).PostMessageWithKey(str, "WISHLIST");
				}
				else
				{
					Singleton<HUDPanel>.GetSingleton(false).ShowInternetConnectionError();
				}
			}
		}
	}
}
