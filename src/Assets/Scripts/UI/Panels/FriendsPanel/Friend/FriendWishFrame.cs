/*
 * Shows one wished item of a friend as an icon with a gift button, and lets the player give that
 * friend one unit of it. FriendWishFrame.Init hands the data to the nested Controls, which sets
 * the icon and wires the button. It then attaches three change-handler components, once each, so
 * that any inventory, collection or collection-element count change re-runs UpdateGiftButton.
 * Pressing the button opens a yes/no dialog. Only its positive action sends the gift and removes
 * one unit locally, and only while internet access is reported.
 */
using System;
using Veltafen.DataResources;
using UnityEngine;

namespace Veltafen
{
	public class FriendWishFrame : MonoBehaviour, IGameObject, IDataView<FriendWishFrame.Data>
	{
		/// <summary>
		/// The wished item plus the id of the friend who receives the gift.
		/// </summary>
		public class Data
		{
			public ICollectionInfo CollectionInfo{get; set;}
			public long UserId{get; set;}
		}

		/// <summary>
		/// Serializable so Unity stores the public icon and giftButton references with the owning
		/// component.
		/// </summary>
		[System.Serializable]
		public class Controls : IViewControls<Data>
		{
			public SpriteBase icon;

			public UIButton giftButton;

			/// <summary>
			/// Null until Init runs, which is why UpdateGiftButton checks it before use.
			/// </summary>
			Data data;
			IGameObject parent;

			/// <summary>
			/// Called from the component's OnEnable, so showing the frame again refreshes the
			/// button against counts that may have changed while it was hidden.
			/// </summary>
			public void OnEnable()
			{
				UpdateGiftButton();
			}

			/// <summary>
			/// Sets controlIsEnabled to whether the player holds at least one unit, reading the
			/// count from the store that matches the info type. Elements and collections come from
			/// the collection manager, both charge types from the inventory's other manager, and
			/// ingredients from the ingredient manager. For example, an element count of 0 disables
			/// the button and 3 enables it. Any other info type leaves the button unchanged.
			/// </summary>
			public void UpdateGiftButton()
			{
				if(data != null && data.CollectionInfo != null)
				{
					switch(data.CollectionInfo.GetInfoType())
					{
					case CollectionInfoType.CollectionElement:
						if(Game.GetPlayerCollectionManager().GetCollectionElementsCount(data.CollectionInfo.GetId()) > 0)
							giftButton.controlIsEnabled = true;
						else
							giftButton.controlIsEnabled = false;

						break;
					case CollectionInfoType.Collection:
						if(Game.GetPlayerCollectionManager().GetCollectionsCount(data.CollectionInfo.GetId()) > 0)
							giftButton.controlIsEnabled = true;
						else
							giftButton.controlIsEnabled = false;

						break;
					case CollectionInfoType.ChargeElement:
						if(Game.GetInventoryManager().GetOtherManager().GetItemCount(data.CollectionInfo.GetId()) > 0)
							giftButton.controlIsEnabled = true;
						else
							giftButton.controlIsEnabled = false;

						break;
					case CollectionInfoType.ChargeStoryCollectionElement:
						if(Game.GetInventoryManager().GetOtherManager().GetItemCount(data.CollectionInfo.GetId()) > 0)
							giftButton.controlIsEnabled = true;
						else
							giftButton.controlIsEnabled = false;

						break;
					case CollectionInfoType.ingredient:
						if(Game.GetInventoryManager().GetIngredientManager().GetItemCount(data.CollectionInfo.GetId()) > 0)
							giftButton.controlIsEnabled = true;
						else
							giftButton.controlIsEnabled = false;

						break;
					}
				}
			}

			/// <summary>
			/// Requires data and its CollectionInfo to be non-null, since both are dereferenced
			/// without checks.
			/// </summary>
			public void Init (Data data, IGameObject parent) 
			{
				this.data = data;
				this.parent = parent;

				icon.SetTex(data.CollectionInfo.GetTexture());

				// Checks the id against all four stores without looking at the info type; a hit in
				// any one enables the button and binds OnGiftButton as its handler.
				if(Game.GetPlayerCollectionManager().HasCollectionElement(data.CollectionInfo.GetId()) || 
				   Game.GetPlayerCollectionManager().HasCollection(data.CollectionInfo.GetId()) ||
				   Game.GetInventoryManager().GetOtherManager().HasItem(data.CollectionInfo.GetId()) ||
				   Game.GetInventoryManager().GetIngredientManager().GetItemCount(data.CollectionInfo.GetId()) > 0)
				{
					giftButton.EnableButton(OnGiftButton);
				}
				else
				{
					giftButton.DisableButton();
				}
			}

			/// <summary>
			/// Clears only the visuals and the button; the stored data and parent are kept.
			/// </summary>
			public void Reset ()
			{
				icon.SetTex(TexturesHolder.GetTransparentTexture());
				giftButton.DisableButton();
			}

			/// <summary>
			/// Re-checks the count for the matching type at click time, so a click after the count
			/// fell to zero opens no dialog. The data field is not null-checked here because the
			/// handler is only bound by Init after data is stored.
			/// </summary>
			void OnGiftButton (IUIObject btn)
			{
				if(data.CollectionInfo != null)
				{
					switch(data.CollectionInfo.GetInfoType())
					{
					case CollectionInfoType.CollectionElement:
						if(Game.GetPlayerCollectionManager().GetCollectionElementsCount(data.CollectionInfo.GetId()) > 0)
							GiftCollectionElement();

						break;
					case CollectionInfoType.Collection:
						if(Game.GetPlayerCollectionManager().GetCollectionsCount(data.CollectionInfo.GetId()) > 0)
							GiftCollection();
						
						break;
					case CollectionInfoType.ChargeElement:
						if(Game.GetInventoryManager().GetOtherManager().GetItemCount(data.CollectionInfo.GetId()) > 0)
							GiftChargeElement();
						
						break;
					case CollectionInfoType.ChargeStoryCollectionElement:
						if(Game.GetInventoryManager().GetOtherManager().GetItemCount(data.CollectionInfo.GetId()) > 0)
							GiftChargeStoryCollectionElement();
						
						break;
					case CollectionInfoType.ingredient:
						if(Game.GetInventoryManager().GetIngredientManager().GetItemCount(data.CollectionInfo.GetId()) > 0)
							GiftIngredient();
						
						break;
					}
				}
			}

			/// <summary>
			/// Only confirms and describes the gift; nothing is sent or removed until the player
			/// picks the positive button, and the negative button does nothing.
			/// </summary>
			void GiftCollectionElement ()
			{
				Action action = () =>
				{
					// Connectivity is tested when the player confirms, not when the dialog opens.
					if(NetworkSystem.IsInternetAccess)
					{
						// Sends one unit from the current player to data.UserId. The local count
						// is reduced right after the call, and the outcome of SendGift is not
						// checked here.
						NetworkSystem.Instance.SendGift(Game.StorageManager.GetUserManager().GetPlayerId(), data.UserId, data.CollectionInfo.GetId(), 1);
						Game.GetPlayerCollectionManager().RemoveCollectionElement(data.CollectionInfo.GetId(), 1);
					}
					else
					{
						// Without access, only an error is shown and the local count is left
						// untouched.
						HUDPanel.GetSingleton(false).ShowInternetConnectionError();
					}
				};

				InfoIconDialogYesNo.Data cData = new InfoIconDialogYesNo.Data()
				{
					Title = Localization.GetText("Loc_CollectionPanel_giftButton"),
					Message = Localization.GetText("gift_message"),
					PositiveButtonTitle = Localization.GetText("Loc_CollectionPanel_giftButton"),
					NegativeButtonTitle = Localization.GetText("btn_close"),
					PositiveAction = action,
					NegativeAction = null,
					Icon = data.CollectionInfo.GetTexture()
				};

				InfoIconDialogYesNo.Create(cData);
			}

			/// <summary>
			/// Same confirm-then-send flow as GiftCollectionElement, but removes one whole
			/// collection from the collection manager.
			/// </summary>
			void GiftCollection ()
			{
				Action action = () =>
				{
					if(NetworkSystem.IsInternetAccess)
					{
						NetworkSystem.Instance.SendGift(Game.StorageManager.GetUserManager().GetPlayerId(), data.UserId, data.CollectionInfo.GetId(), 1);
						Game.GetPlayerCollectionManager().RemoveCollection(data.CollectionInfo.GetId(), 1);
					}
					else
					{
						HUDPanel.GetSingleton(false).ShowInternetConnectionError();
					}
				};

				InfoIconDialogYesNo.Data cData = new InfoIconDialogYesNo.Data()
				{
					Title = Localization.GetText("Loc_CollectionPanel_giftButton"),
					Message = Localization.GetText("gift_message"),
					PositiveButtonTitle = Localization.GetText("Loc_CollectionPanel_giftButton"),
					NegativeButtonTitle = Localization.GetText("btn_close"),
					PositiveAction = action,
					NegativeAction = null,
					Icon = data.CollectionInfo.GetTexture()
				};
				
				InfoIconDialogYesNo.Create(cData);
			}

			/// <summary>
			/// Same flow; the unit is removed from the inventory's other manager.
			/// </summary>
			void GiftChargeElement ()
			{
				Action action = () =>
				{
					if(NetworkSystem.IsInternetAccess)
					{
						NetworkSystem.Instance.SendGift(Game.StorageManager.GetUserManager().GetPlayerId(), data.UserId, data.CollectionInfo.GetId(), 1);
						Game.GetInventoryManager().GetOtherManager().RemoveItem(data.CollectionInfo.GetId(), 1);
					}
					else
					{
						HUDPanel.GetSingleton(false).ShowInternetConnectionError();
					}
				};

				InfoIconDialogYesNo.Data cData = new InfoIconDialogYesNo.Data()
				{
					Title = Localization.GetText("Loc_CollectionPanel_giftButton"),
					Message = Localization.GetText("gift_message"),
					PositiveButtonTitle = Localization.GetText("Loc_CollectionPanel_giftButton"),
					NegativeButtonTitle = Localization.GetText("btn_close"),
					PositiveAction = action,
					NegativeAction = null,
					Icon = data.CollectionInfo.GetTexture()
				};
				
				InfoIconDialogYesNo.Create(cData);
			}

			/// <summary>
			/// Identical to GiftChargeElement, including the store it removes from; only the info
			/// type that leads here differs.
			/// </summary>
			void GiftChargeStoryCollectionElement ()
			{
				Action action = () =>
				{
					if(NetworkSystem.IsInternetAccess)
					{
						NetworkSystem.Instance.SendGift(Game.StorageManager.GetUserManager().GetPlayerId(), data.UserId, data.CollectionInfo.GetId(), 1);
						Game.GetInventoryManager().GetOtherManager().RemoveItem(data.CollectionInfo.GetId(), 1);
					}
					else
					{
						HUDPanel.GetSingleton(false).ShowInternetConnectionError();
					}
				};

				InfoIconDialogYesNo.Data cData = new InfoIconDialogYesNo.Data()
				{
					Title = Localization.GetText("Loc_CollectionPanel_giftButton"),
					Message = Localization.GetText("gift_message"),
					PositiveButtonTitle = Localization.GetText("Loc_CollectionPanel_giftButton"),
					NegativeButtonTitle = Localization.GetText("btn_close"),
					PositiveAction = action,
					NegativeAction = null,
					Icon = data.CollectionInfo.GetTexture()
				};
				
				InfoIconDialogYesNo.Create(cData);
			}

			/// <summary>
			/// Same flow; the unit is removed from the ingredient manager.
			/// </summary>
			void GiftIngredient ()
			{
				Action action = () =>
				{
					if(NetworkSystem.IsInternetAccess)
					{
						NetworkSystem.Instance.SendGift(Game.StorageManager.GetUserManager().GetPlayerId(), data.UserId, data.CollectionInfo.GetId(), 1);
						Game.GetInventoryManager().GetIngredientManager().RemoveItem(data.CollectionInfo.GetId(), 1);
					}
					else
					{
						HUDPanel.GetSingleton(false).ShowInternetConnectionError();
					}
				};

				InfoIconDialogYesNo.Data cData = new InfoIconDialogYesNo.Data()
				{
					Title = Localization.GetText("Loc_CollectionPanel_giftButton"),
					Message = Localization.GetText("gift_message"),
					PositiveButtonTitle = Localization.GetText("Loc_CollectionPanel_giftButton"),
					NegativeButtonTitle = Localization.GetText("btn_close"),
					PositiveAction = action,
					NegativeAction = null,
					Icon = data.CollectionInfo.GetTexture()
				};
				
				InfoIconDialogYesNo.Create(cData);
			}
		}

		public Controls controls;

		/// <summary>
		/// Controls are initialised before the handlers are attached, so the first change callback
		/// already finds data set.
		/// </summary>
		public void Init (Data data)
		{
			controls.Init(data, this);

			// The GetComponent checks keep one handler of each kind when Init runs again on a
			// reused frame, and the callback is registered only when the handler is created.
			if(!gameObject.GetComponent<PlayerInventoryItemsChangedCount>())
			{
				PlayerInventoryItemsChangedCount countHandler = gameObject.AddComponent<PlayerInventoryItemsChangedCount>();
				countHandler.RegisterAction(OnInventoryItemCountChanged);
			}

			if(!gameObject.GetComponent<PlayerCollectionChangedHandler>())
			{
				PlayerCollectionChangedHandler countHandler = gameObject.AddComponent<PlayerCollectionChangedHandler>();
				countHandler.RegisterAction(OnPlayerCollectionChangedCount);
			}

			if(!gameObject.GetComponent<PlayerCollectionElementCountChangedHandler>())
			{
				PlayerCollectionElementCountChangedHandler countHandler = gameObject.AddComponent<PlayerCollectionElementCountChangedHandler>();
				countHandler.RegisterAction(OnPlayerCollectionElementChangedCount);
			}
		}

		/// <summary>
		/// The item id, count and type are ignored; any change triggers a full recheck of this
		/// frame's item.
		/// </summary>
		void OnInventoryItemCountChanged (string iid, int cnt, InventoryItemType iType)
		{
			controls.UpdateGiftButton();
		}

		void OnPlayerCollectionChangedCount (string cid, int cnt)
		{
			controls.UpdateGiftButton();
		}

		void OnPlayerCollectionElementChangedCount (string ceid, int cnt)
		{
			controls.UpdateGiftButton();
		}

		/// <summary>
		/// Leaves the change handlers attached, so a later count change still calls
		/// UpdateGiftButton, which then uses the old data.
		/// </summary>
		public void ResetView ()
		{
			controls.Reset();
		}

		public GameObject GetGameObject ()
		{
			return gameObject;
		}

		/// <summary>
		/// Before Init has run, this changes nothing because data is still null.
		/// </summary>
		void OnEnable ()
		{
			controls.OnEnable();
		}
	}
}
