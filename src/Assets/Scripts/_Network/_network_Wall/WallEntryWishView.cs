/*
 * Shows one wish entry on a wall: the wished item's icon and a gift button that sends that item to
 * the entry's sender. The MonoBehaviour stores the init data and hides itself when there is none.
 * It attaches a completed-status handler once and passes the data to its serialized Controls.
 * Controls decide whether gifting is allowed and run a confirm dialog that deducts the item and
 * reports the gift. When the completed-status event for the same wall and entry arrives, Controls
 * disable the button and remove the wall message that was stored through DeleteRequest.
 */
using Veltafen.DataResources;
using System;
using UnityEngine;

namespace Veltafen
{
	[AddComponentMenu("Network/Wall/Wall Entry Wish View")]
	public class WallEntryWishView : MonoBehaviour, IGameObject, IDataView<WallEntryWishView.InitData>
	{
		#region class InitData
		/// <summary>
		/// Plain data for one wish entry. EntryId and WallId together identify the entry in
		/// completed-status events, SenderId is the receiver of any gift, and Request supplies the
		/// wished item's game id.
		/// </summary>
		public class InitData
		{
			public long EntryId { get; set; }

			public long WallId { get; set; }

			public long SenderId { get; set; }

			public string SenderName { get; set; }

			public int SenderLevel { get; set; }

			public int SenderAvatar { get; set; }

			public Network.IRequest Request { get; set; }

		}
		#endregion

		#region class Controls
		[Serializable]
		public class Controls : IViewControls<WallEntryWishView.InitData>
		{
			#region field
			/// <summary>
			/// Wall entry handed in by DeleteRequest through GetWallEntry. It stays null until
			/// then, and it is the message removed once this entry is marked completed.
			/// </summary>
			private Network.IWallEntry dataIWallEntry;

			public SpriteBase wishIcon;
			public UIButton giftButton;			
			#endregion

			private WallEntryWishView.InitData data;

			private IGameObject parent;
			
			#region public
			/// <summary>
			/// The completed-status event reaches every view, so this filters on both wall id and
			/// entry id. Only the matching view disables its button and removes its stored wall
			/// message.
			/// </summary>
			public void OnCompletedStatusSetted(long wallId, long entryId)
			{
				if(this.data != null && data.WallId == wallId && data.EntryId == entryId)
				{
					giftButton.controlIsEnabled = false;
					DeleteWallMessage(dataIWallEntry);
				}
			}
			
			/// <summary>
			/// Looks up the wished item's collection info from the request's game id. When it is
			/// found, the gift button is enabled only if the player owns that info, the sender is
			/// someone other than the player, and the wall manager reports a completed status of
			/// exactly 1 for this wall and entry; otherwise the button is disabled. The icon is set
			/// in both cases, and missing info resets the view to a blank icon and an inert button.
			/// </summary>
			public void Init(WallEntryWishView.InitData data, IGameObject parent)
			{
				this.data = data;
				this.parent = parent;

				ICollectionInfo ci = Res.GetCollectionDataManager().GetCollectionOrElement(data.Request.GetItem().GetGameId());
				if(ci != null && data != null)
				{
					long playerId		= Game.StorageManager.GetUserManager().GetPlayerId();
					
					bool hasCollection	= Game.GetPlayer().HasCollectionInfo(ci.GetId());
					bool notSameID		= data.SenderId != playerId;
					bool res 			= NetworkSystem.Instance.GetWallManager().GetCompletedStatus(data.WallId, data.EntryId) == 1;

					if( hasCollection && notSameID && res)
					{
						giftButton.EnableButton(OnGiftButton);
					}
					else
					{
						giftButton.DisableButton();
					}				

					wishIcon.SetTex(ci.GetTexture());
				}
				else
				{
					Reset();
				}
			}

			/// <summary>
			/// Only stores the entry; the removal itself happens in OnCompletedStatusSetted.
			/// </summary>
			public void GetWallEntry(Network.IWallEntry wallEntry)
			{
				dataIWallEntry = wallEntry;
			}

			public void DeleteWallMessage(Network.IWallEntry iWE)
			{
				NetworkSystem.Instance.RemoveWallMessage(iWE);
			}
			
			/// <summary>
			/// Blanks the icon with the transparent texture, detaches the click handler and
			/// disables the button, so a reset view cannot start a gift.
			/// </summary>
			public void Reset()
			{
				wishIcon.SetTex(TexturesHolder.GetTransparentTexture());
				giftButton.SetValueChangedDelegate(null);
				giftButton.controlIsEnabled = false;
			}
			#endregion
			
			#region Handlers
			/// <summary>
			/// Gives one unit of the wished item to the sender after confirmation. The item's info
			/// type decides which store is checked and debited. Charge elements and charge story
			/// collection elements use the other-items inventory. Collections and collection
			/// elements use the player collection manager, and ingredients use the ingredient
			/// inventory. Any other type matches no case, and the click does nothing.
			/// </summary>
			private void OnGiftButton(IUIObject btn)
			{
				if(data != null)
				{
					string gameId = data.Request.GetItem().GetGameId();

					ICollectionInfo ci = ResUtils.GetCollectionInfo(gameId);
					long sender 		= data.SenderId;
					long player			= Game.StorageManager.GetUserManager().GetPlayerId();

					// An unknown game id only logs an error; no dialog is shown.
					if( ci == null)
					{
						Debug.LogError("Not founded collection info with id: " + gameId);
						return;
					}

					if(ci != null)
					{
						switch(ci.GetInfoType())
						{
							case CollectionInfoType.ChargeElement:
							{
								if(Game.GetInventoryManager().GetOtherManager().GetItemCount(ci.GetId()) > 0)
								{
									// Set as the dialog's PositiveAction, so the debit and the
									// gift happen when the dialog invokes it, not on the click
									// itself. It sends 1 item from the player to the sender, then
									// marks the entry completed on the network system and in the
									// wall manager, whose status is what Init checks.
									Action<object> action = delegate(object t)
									{
										Game.GetInventoryManager().GetOtherManager().RemoveItem(ci.GetId(), 1);
										NetworkSystem.Instance.SendGift(player, sender, ci.GetId(), 1);
										NetworkSystem.Instance.SetCompletedStatus(data.EntryId);
										NetworkSystem.Instance.GetWallManager().SetCompletedStatus(data.WallId, data.EntryId);
									};

									// NegativeAction is null, so declining runs no code from this
									// view and leaves inventory and status untouched.
									ConfirmDialog.InitData message = new ConfirmDialog.InitData()
									{
										DialogTitle = Localization.GetText("send_gift_title"),
										DialogText = Localization.GetText("send_gift_request"),
										DialogType = ConfirmDialog.DialogType.SendGift,
										DialogImage = ci.GetTexture(),
										PositiveAction = action,
										NegativeAction = null
									};
								
									ConfirmDialog.ShowDialog(message);												
								}
								else
								{
									// Shown when the player holds none of the item; it has no
									// button actions and changes nothing.
									MessageBoxPanel.Data data = new MessageBoxPanel.Data()
									{
										Message =  Localization.GetText("you_dont_have_element_error"),
										PositiveButtonTitle = Localization.GetText("btn_ok"),
										PositiveButtonAction = null,
										CloseButtonAction = null
									};
									MessageBoxPanel.Create(data);
								}
								break;
							}
							// Same flow as ChargeElement, counted and debited in the same
							// other-items inventory.
							case CollectionInfoType.ChargeStoryCollectionElement:
							{
								if(Game.GetInventoryManager().GetOtherManager().GetItemCount(ci.GetId()) > 0)
								{
									Action<object> action = delegate(object t)
									{
										Game.GetInventoryManager().GetOtherManager().RemoveItem(ci.GetId(), 1);
										NetworkSystem.Instance.SendGift(player, sender, ci.GetId(), 1);
										NetworkSystem.Instance.SetCompletedStatus(data.EntryId);
										NetworkSystem.Instance.GetWallManager().SetCompletedStatus(data.WallId, data.EntryId);
									};

									ConfirmDialog.InitData message = new ConfirmDialog.InitData()
									{
										DialogTitle = Localization.GetText("send_gift_title"),
										DialogText = Localization.GetText("send_gift_request"),
										DialogType = ConfirmDialog.DialogType.SendGift,
										DialogImage = ci.GetTexture(),
										PositiveAction = action,
										NegativeAction = null
									};
								
									ConfirmDialog.ShowDialog(message);												
								}
								else
								{
									MessageBoxPanel.Data data = new MessageBoxPanel.Data()
									{
										Message =  Localization.GetText("you_dont_have_element_error"),
										PositiveButtonTitle = Localization.GetText("btn_ok"),
										PositiveButtonAction = null,
										CloseButtonAction = null
									};
									MessageBoxPanel.Create(data);
								}
								break;
							}
							// Collections are checked with HasCollection and debited with
							// RemoveCollection instead of an item count.
							case CollectionInfoType.Collection:
							{
								if(Game.GetPlayerCollectionManager().HasCollection(ci.GetId()))
								{
									Action<object> action = delegate(object t)
									{
										Game.GetPlayerCollectionManager().RemoveCollection(ci.GetId(), 1);
										NetworkSystem.Instance.SendGift(player, sender, ci.GetId(), 1);
										NetworkSystem.Instance.SetCompletedStatus(data.EntryId);
										NetworkSystem.Instance.GetWallManager().SetCompletedStatus(data.WallId, data.EntryId);
									};

									ConfirmDialog.InitData message = new ConfirmDialog.InitData()
									{
										DialogTitle = Localization.GetText("send_gift_title"),
										DialogText = Localization.GetText("send_gift_request"),
										DialogType = ConfirmDialog.DialogType.SendGift,
										DialogImage = ci.GetTexture(),
										PositiveAction = action,
										NegativeAction = null
									};
								
									ConfirmDialog.ShowDialog(message);								
								}
								else
								{
									MessageBoxPanel.Data data = new MessageBoxPanel.Data()
									{
										Message =  Localization.GetText("you_dont_have_element_error"),
										PositiveButtonTitle = Localization.GetText("btn_ok"),
										PositiveButtonAction = null,
										CloseButtonAction = null
									};
									MessageBoxPanel.Create(data);
								}
								break;
							}
							// Collection elements are checked and debited one at a time through
							// the player collection manager.
							case CollectionInfoType.CollectionElement:
							{
								if(Game.GetPlayerCollectionManager().HasCollectionElement(ci.GetId()))
								{
									Action<object> action = delegate(object t)
									{
										Game.GetPlayerCollectionManager().RemoveCollectionElement(ci.GetId(), 1);
										NetworkSystem.Instance.SendGift(player, sender, ci.GetId(), 1);
										NetworkSystem.Instance.SetCompletedStatus(data.EntryId);
										NetworkSystem.Instance.GetWallManager().SetCompletedStatus(data.WallId, data.EntryId);
									};

									ConfirmDialog.InitData message = new ConfirmDialog.InitData()
									{
										DialogTitle = Localization.GetText("send_gift_title"),
										DialogText = Localization.GetText("send_gift_request"),
										DialogType = ConfirmDialog.DialogType.SendGift,
										DialogImage = ci.GetTexture(),
										PositiveAction = action,
										NegativeAction = null
									};
									
									ConfirmDialog.ShowDialog(message);								
								}
								else
								{
									MessageBoxPanel.Data data = new MessageBoxPanel.Data()
									{
										Message =  Localization.GetText("you_dont_have_element_error"),
										PositiveButtonTitle = Localization.GetText("btn_ok"),
										PositiveButtonAction = null,
										CloseButtonAction = null
									};
									MessageBoxPanel.Create(data);
								}
								break;
							}					
							// Ingredients use the ingredient inventory's count and removal.
							case CollectionInfoType.ingredient:
							{
								if(Game.GetInventoryManager().GetIngredientManager().GetItemCount(ci.GetId()) > 0)
								{
									Action<object> action = delegate(object t)
									{
										Game.GetInventoryManager().GetIngredientManager().RemoveItem(ci.GetId(), 1);
										NetworkSystem.Instance.SendGift(player, sender, ci.GetId(), 1);
										NetworkSystem.Instance.SetCompletedStatus(data.EntryId);
										NetworkSystem.Instance.GetWallManager().SetCompletedStatus(data.WallId, data.EntryId);
									};
									
									ConfirmDialog.InitData message = new ConfirmDialog.InitData()
									{
										DialogTitle = Localization.GetText("send_gift_title"),
										DialogText = Localization.GetText("send_gift_request"),
										DialogType = ConfirmDialog.DialogType.SendGift,
										DialogImage = ci.GetTexture(),
										PositiveAction = action,
										NegativeAction = null
									};
									
									ConfirmDialog.ShowDialog(message);								
								}
								else
								{
									MessageBoxPanel.Data data = new MessageBoxPanel.Data()
									{
										Message =  Localization.GetText("you_dont_have_element_error"),
										PositiveButtonTitle = Localization.GetText("btn_ok"),
										PositiveButtonAction = null,
										CloseButtonAction = null
									};
									MessageBoxPanel.Create(data);
								}
								break;
							}					
						}
					}
					else
					{
						Debug.LogError("Collection info is null" + gameId);
					}
				}
			}
			#endregion
		}
		#endregion
		
		#region fields
		public Controls controls;
		/// <summary>
		/// Null until Init receives data; OnEnable uses it to keep a view that was never
		/// initialised hidden.
		/// </summary>
		private InitData data;
		#endregion

		#region methods
		/// <summary>
		/// A view enabled before any Init is switched off again, together with its children.
		/// </summary>
		private void OnEnable()
		{
			if(data == null)
			{
				gameObject.SetActiveRecursively(false);
			}
		}
		
		/// <summary>
		/// Null data hides the view and returns before Controls are touched. Otherwise the object
		/// and its children are activated first, so the UI elements are live when Controls.Init
		/// sets them.
		/// </summary>
		public void Init(WallEntryWishView.InitData data)
		{
			this.data = data;

			if(data == null)
			{
				gameObject.SetActiveRecursively(false);
				return;
			}

			gameObject.SetActiveRecursively(true);
			
			// The handler is added only once per object, so calling Init again on a reused view
			// does not register a second callback.
			if(!GetComponent<RequestCompletedStatusSettedHandler>())
			{
				gameObject.AddComponent< RequestCompletedStatusSettedHandler>().RegisterAction(OnCompletedStatusSetted);
			}
			
			controls.Init(data, this);
		}		
		
		public void ResetView()
		{
			controls.Reset();
		}

		/// <summary>
		/// Only passes the entry to Controls. It is removed later, when the completed-status event
		/// for this entry arrives.
		/// </summary>
		public void DeleteRequest(Network.IWallEntry dataWallEntry)
		{
			controls.GetWallEntry(dataWallEntry);
		}

		public GameObject GetGameObject()
		{
			return gameObject;
		}

		/// <summary>
		/// Callback from RequestCompletedStatusSettedHandler; it forwards both ids to Controls,
		/// which do the filtering.
		/// </summary>
		private void OnCompletedStatusSetted(long wallId, long entryId)
		{
			controls.OnCompletedStatusSetted(wallId, entryId);
		}
		#endregion
	}
}
