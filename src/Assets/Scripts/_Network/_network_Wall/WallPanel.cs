/*
 * Displays the local player's wall: the owner's frame, the wall messages sorted by descending
 * message id, a write-message button and the owner's wishlist. Update runs a one-time Init with
 * the wall for the current player id. Init also subscribes to the entry-added and entry-deleted
 * handlers on the same object. New entries are inserted at the top of the list. Deleted ones are
 * found by wall id and message id and removed.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Veltafen.DataResources;

using UnityEngine;

namespace Veltafen
{
	[AddComponentMenu("Network/Wall/Wall Panel")]
	public class WallPanel : Singleton<WallPanel>, IGameObject, ITabPanel<Network.Wall>
	{
		#region class Controls
		[Serializable]
		public class Controls : IViewControls<Network.Wall>
		{
			public GameObject wallEntryViewPrefab;
			public UIScrollList messagesList;
			public WallPlayerFrame playerFrame;
			public UIButton writeMessageButton;
			public UIButton closeButton;
			
			public WishlistView wishlistView;
			
			private Network.Wall data;
			private IGameObject parent;

			/// <summary>
			/// Scans the rows for the WallEntryView whose wall id and message id both match. The
			/// find flag is needed because itemToDelete still holds the last row checked when
			/// nothing matches, and removing it would drop the wrong row. No match leaves the list
			/// unchanged.
			/// </summary>
			public void DeleteListEntry(long wallId, long msgId)
			{				
				IUIListObject itemToDelete = null;
				bool find = false;
				for(int i = 0; i < messagesList.Count; i++)
				{
					itemToDelete = messagesList.GetItem(i);
					WallEntryView wev = itemToDelete.gameObject.GetComponent<WallEntryView>();
					if(wev 
					   && wev.GetInitData().GetWallId() == wallId
					   && wev.GetInitData().GetMessage().GetId() == msgId)
					{
						find = true;
						break;
					}
				}
				
				if(find)
				{
					messagesList.RemoveItem(itemToDelete, true);
				}

			}
			
			/// <summary>
			/// Entries are sorted in place with MessagesComparer before any rows are created, so
			/// rows appear with the highest message id first. An entry gets a row only if both the
			/// wall owner and the sender are found in the friends manager; others are skipped
			/// silently.
			/// </summary>
			public void Init(Network.Wall data, IGameObject parent)
			{
				this.data = data;
				this.parent = parent;
				
				playerFrame.Init(NetworkSystem.Instance.GetFriendsManager().GetFriend(data.GetId()));
				
				List<Network.IWallEntry> strange = data.GetEntries();
				foreach(Network.IWallEntry we in strange)
				{
					Debug.Log(we.GetMessage().GetId());
				}
				
				MessagesComparer tc = new MessagesComparer();
				strange.Sort(tc);
				
				foreach(Network.IWallEntry we in strange)
				{
					Debug.Log(we.GetMessage().GetId());
				}
				
				foreach(Network.IWallEntry we in strange)
				{
					Debug.Log(we.GetMessage().GetText());
					Data.UserData friend = NetworkSystem.Instance.GetFriendsManager().GetFriend(we.GetWallId());
					Data.UserData sender = NetworkSystem.Instance.GetFriendsManager().GetFriend(we.GetSenderId());
					
					if(friend != null && sender != null)
					{
						IUIListObject entry = messagesList.CreateItem(wallEntryViewPrefab);
						entry.gameObject.GetComponent<WallEntryView>().Init(we);
					}
				}

				writeMessageButton.SetValueChangedDelegate(OnWriteMessageButton);
				closeButton.SetValueChangedDelegate(OnCloseButton);
				
				wishlistView.Init(NetworkSystem.Instance.GetWishlistManager().GetWishlist(data.GetId()));
			}

			public void AddWallEntry(Network.IWallEntry we)
			{
				// Index 0 puts the new entry at the top, where Init places the highest ids.
				IUIListObject entry = messagesList.CreateItem(wallEntryViewPrefab, 0);
				entry.gameObject.GetComponent<WallEntryView>().Init(we);
			}
			
			/// <summary>
			/// Clears the rows and the frame but leaves the wishlist and the button handlers as
			/// they are.
			/// </summary>
			public void Reset()
			{
				messagesList.ClearList(true);
				playerFrame.ResetView();
			}
			
			#region Handlers
			
			public void OnWriteMessageButton(IUIObject btn)
			{
				// Creates a send-message panel addressed to the wall's owner, fetched again from
				// the friends manager by the wall id.
				GameObject messagePanelGO = (GameObject) GameObject.Instantiate(PrefabsHolder.GetSendMessagePanelPrefab(), new Vector3(0, 120, -50), Quaternion.identity);
				messagePanelGO.GetComponent<SendMessagePanel>().Init(NetworkSystem.Instance.GetFriendsManager().GetFriend(data.GetId()));
				messagePanelGO.GetComponent<SendMessagePanel>().Show(null);
			}
			
			private void OnCloseButton(IUIObject btn)
			{
				NetworkPanel.GetSingleton(false).Hide(null);
			}
			#endregion
		}
		#endregion
		
		#region fields
		public Controls controls;

		/// <summary>
		/// Set by Update just before the first Init. ResetPanel does not clear it, so the wall is
		/// not reloaded after a reset.
		/// </summary>
		bool initialized = false;
		
		private Network.Wall data;
		#endregion

		private WallEntryAddedHandler wallEntryAddedHandler;
		private WallEntryDeletedHandler wallEntryDeletedHandler;

		#region methods
		public void NetworkPanelWasShown()
		{
		}
		
		/// <summary>
		/// Each call runs controls.Init and calls RegisterAction again on whichever of the two
		/// optional handler components exist on this object.
		/// </summary>
		public void Init(Network.Wall data)
		{
			this.data = data;
			controls.Init(data, this);
			
			wallEntryAddedHandler = GetComponent<WallEntryAddedHandler>();
			if(wallEntryAddedHandler)
			{	
				wallEntryAddedHandler.RegisterAction(OnWallEntryAdded, OnWallEntryAddedFail);
			}
			
			wallEntryDeletedHandler = GetComponent<WallEntryDeletedHandler>();
			if(wallEntryDeletedHandler)
			{
				wallEntryDeletedHandler.RegisterAction(OnWallEntryDeleted, OnWallEntryDeletedFail);
			}
		}
		
		private void OnEnable()
		{
			ManualArrow.DestoyAll();
		}

		private void OnWallEntryAdded(Network.IWallEntry we)
		{
			controls.AddWallEntry(we);
		}
		
		private void OnWallEntryAddedFail()
		{
			print("wall entry deleted fail");
		}
		
		private void OnWallEntryDeleted(long wall, long msg)
		{
			controls.DeleteListEntry(wall, msg);
		}
		
		private void OnWallEntryDeletedFail()
		{
		}

		public bool IsInitialized()
		{
			return initialized;
		}
		
		public void ResetPanel()
		{
			controls.Reset();
		}

		/// <summary>
		/// Lazy initialisation on the first frame. The flag is set before Init, so an exception
		/// inside Init is not retried every frame.
		/// </summary>
		private void Update()
		{
			if(!IsInitialized())
			{
				initialized = true;
				Init(NetworkSystem.Instance.GetWallManager().GetWall(Game.StorageManager.GetUserManager().GetPlayerId()));
			}
		}

		public GameObject GetGameObject()
		{
			return gameObject;
		}
		
		/// <summary>
		/// After this, controls is null, so nothing that goes through Controls may run once the
		/// panel is destroyed.
		/// </summary>
		private void OnDestroy()
		{
			controls.wallEntryViewPrefab = null;
			controls.messagesList = null;
			controls.playerFrame = null;
			controls.writeMessageButton = null;
			controls.closeButton = null;
			controls.wishlistView = null;
			
			controls = null;
		}
		#endregion
	}
	
	/// <summary>
	/// Orders wall entries with nulls first and the rest by descending message id. For ids 3 and 7,
	/// Compare(3, 7) returns 7.CompareTo(3) = 1, so the entry with id 7 sorts before the entry with
	/// id 3.
	/// </summary>
	public class MessagesComparer: IComparer<Network.IWallEntry>
	{
		public int Compare(Network.IWallEntry x, Network.IWallEntry y)
		{
			if(x == null)
			{
				if(y == null)
				{
					return 0;
				}
				else
				{
					return -1;
				}
			}
			else
			{
				if(y == null)
				{
					return 1;
				}
				else
				{
					Debug.Log("SORTING " + x.GetMessage().GetId() + " & " + y.GetMessage().GetId() + " with result " + x.GetMessage().GetId().CompareTo(y.GetMessage().GetId()));
					return y.GetMessage().GetId().CompareTo(x.GetMessage().GetId());
				}
			}
		}
	}
}
