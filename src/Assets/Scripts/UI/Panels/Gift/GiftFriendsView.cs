/*
 * Shows one friend's avatar, name and level in a gift slot, and when its button is pressed sends
 * one unit of the gift panel's element to that friend. The parent is the view itself, so the
 * button it enables or disables is the UIButton on the view's own object. Sending needs internet
 * access and a positive element count, and the results come back through a GiftSendedHandler on
 * the same object.
 */
using System;
using Veltafen.Data;
using Veltafen.DataResources;
using UnityEngine;

namespace Veltafen
{
	[RequireComponent(typeof(UIButton))]
	[AddComponentMenu("Network/Gift Friends View")]
	public class GiftFriendsView : MonoBehaviour, IGameObject, IDataView<UserData>
	{
		[Serializable]
		public class Controls : BaseViewControls<UserData>
		{
			public SpriteBase icon;
			public SpriteText userName;
			public SpriteText userLevel;

			GiftTransaction transaction = new GiftTransaction();
			
			public override void Init (UserData data, IGameObject parent)
			{
				base.Init (data, parent);
				
				icon.SetTex(Res.GetAvaManager().GetTexture(data.GetAvatarId()));
				userName.Text = data.GetName();
				userLevel.Text = data.GetLevel().ToString();

				if(parent != null)
				{
					UIButton giftButton = parent.GetGameObject().GetComponent<UIButton>();
					giftButton.EnableButton(OnGift);
				}
			}

			public override void Reset ()
			{
				icon.SetTex(TexturesHolder.GetTransparentTexture());
				userName.Text = userLevel.Text = string.Empty;

				if(parent != null)
				{
					UIButton giftButton = parent.GetGameObject().GetComponent<UIButton>();
					// Disabling the button stops an empty slot from sending a gift.
					giftButton.DisableButton();
				}
			}

			void OnGift (IUIObject btn)
			{
				// Without internet no transaction is tried, and the HUD shows a connection error
				// instead.
				if(NetworkSystem.IsInternetAccess)
				{
					if(GiftFriendsPanel.GetSingleton(false).GetData().ElementCount > 0)
					{
						// Reuses the handler if one is already attached; otherwise adds a new one.
						GiftSendedHandler handler = parent.GetGameObject().GetComponent<GiftSendedHandler>();

						if(!handler)
						{
							 handler = parent.GetGameObject().AddComponent<GiftSendedHandler>();
						}

						handler.RegisterAction(OnGiftSended, OnGiftSendedFail);

						// Each press sends a single unit from the player to this row's user.
						GiftTransaction.TransactionData tData = new GiftTransaction.TransactionData()
						{
							Sender = Game.StorageManager.GetUserManager().GetPlayerId(),
							Receiver = data.GetId(),
							Element = GiftFriendsPanel.GetSingleton(false).GetData().Element,
							Count = 1
						};

						transaction.Transaction(tData);
					}
					else
					{
						MessageBoxPanel.Data msgData = new MessageBoxPanel.Data()
						{
							Message = Localization.GetText("OnGift_you_havent_anymore_message_text"),
							PositiveButtonTitle = Localization.GetText("btn_close"),
							PositiveButtonAction = null,
						};
						
						MessageBoxPanel.Create(msgData);
					}
				}
				else
				{
					HUDPanel.GetSingleton(false).ShowInternetConnectionError();
				}
			}

			void OnGiftSended (GiftSendedHandler.MessageData mData)
			{
				Game.GetPlayerCollectionManager().Save();

				Game.GetPlayer().GetGameCountersManager().Save();
			}

			void OnGiftSendedFail (int code)
			{
				// Any failure code closes the whole gift panel, not just this row.
				GiftFriendsPanel.GetSingleton(false).Hide(null);
			}
		}

		public Controls controls;
		
		public void Init (UserData data)
		{
			controls.Init(data, this);
		}
		
		public void ResetView ()
		{
			controls.Reset();
		}
		
		public GameObject GetGameObject ()
		{
			return gameObject;
		}
	}
}
