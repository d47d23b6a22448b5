/*
 * Builds a scrollable list with one friend row per user from the friends manager, closes through
 * the network panel, and removes a row by user id on request. The first Update builds the list
 * once, and every later OnEnable clears and rebuilds it so it shows the current friends.
 */
using System.Collections.Generic;
using Veltafen.Data;
using UnityEngine;

namespace Veltafen
{
	public class FriendsPanel : Singleton<FriendsPanel>, ITabPanel<List<UserData>>
	{
		public GameObject containerPrefab;
		public UIScrollList scrollList;
		public UIButton closePanelButton;

		/// <summary>
		/// Stays false until the first Update, so an OnEnable before then does not build the list.
		/// </summary>
		bool initialized;

		public void Init (List<UserData> data)
		{
			for(int i = 0; i < data.Count; ++i)
			{
				IUIListObject item = scrollList.CreateItem(containerPrefab);

				FriendViewContainer fContainer = item.gameObject.GetComponent<FriendViewContainer>();

				fContainer.Init(data[i]);
			}

			scrollList.ScrollToItem(1, 1);

			closePanelButton.EnableButton(OnClosePanelButton);
		}

		public bool IsInitialized ()
		{
			return initialized;
		}

		public void ResetPanel ()
		{
			scrollList.ClearList (true);
		}

		void OnClosePanelButton (IUIObject btn)
		{
			NetworkPanel.GetSingleton(false).Hide(null);
		}

		void OnEnable ()
		{
			ManualArrow.DestoyAll();

			if(IsInitialized())
			{
				ResetPanel();
				Init (NetworkSystem.Instance.GetFriendsManager().GetFriends());
			}
		}

		void Update ()
		{
			if(!IsInitialized())
			{
				// Set before Init so this branch builds the list only once.
				initialized = true;
				Init (NetworkSystem.Instance.GetFriendsManager().GetFriends());
			}
		}

		public void UpdateList (long id)
		{
			int index = -1;

			// Linear search by user id: only the first match is removed, and an id not in the list
			// leaves it unchanged.
			for(int i = 0; i < scrollList.Count; ++i)
			{
				IUIListObject item = scrollList.GetItem(i);

				if(item.gameObject.GetComponent<FriendViewContainer>().GetData().GetId() == id)
				{
					index = i;

					break;
				}
			}

			if(index >= 0)
				scrollList.RemoveItem(index, true);
		}

		void OnDestroy ()
		{
			containerPrefab = null;
			scrollList = null;
			closePanelButton = null;
		}
	}
}
