/*
 * Fills one friend row: the player frame from the UserData, and the wish frames from that friend's
 * wishlist in NetworkSystem, one wish per frame in list order. ResetView clears the player frame
 * and every wish frame.
 */
using System.Collections.Generic;
using Veltafen.Data;
using Veltafen.DataResources;
using Veltafen.Network;
using UnityEngine;

namespace Veltafen
{
	// a friend in the friends panel's list: the friend's frame and the wishes one can gift
	[AddComponentMenu("Network/Friends/Friend View Container")]
	public class FriendViewContainer : MonoBehaviour, IGameObject, IDataView<UserData>
	{
		public WallPlayerFrame playerFrame;
		public FriendWishFrame[] wishFrames;

		private UserData data;

		public void Init (UserData data)
		{
			this.data = data;

			playerFrame.Init(data);

			WishlistData wishlist = NetworkSystem.Instance.GetWishlistManager().GetWishlist(data.GetId());
			// A friend with no wishlist gets an empty list, so every wish frame is reset.
			List<ICollectionInfo> items = wishlist != null ? wishlist.GetItems() : new List<ICollectionInfo>();

			for(int i = 0; i < wishFrames.Length; ++i)
			{
				// Wishes beyond the number of frames go unshown. For example, 5 wishes and 3
				// frames show the first 3, while 1 wish and 3 frames reset the last 2.
				if(i < items.Count)
					wishFrames[i].Init(new FriendWishFrame.Data() { CollectionInfo = items[i], UserId = data.GetId() });
				else
					wishFrames[i].ResetView();
			}
		}

		public UserData GetData ()
		{
			return data;
		}

		public void ResetView ()
		{
			playerFrame.ResetView();

			foreach(FriendWishFrame frame in wishFrames)
				frame.ResetView();
		}

		public GameObject GetGameObject ()
		{
			return gameObject;
		}
	}
}
