/*
 * Shows one charge element in the info panel: its name, its icon, an owned-versus-needed line,
 * wishlist and ask-friends buttons, and a nested select view. The MonoBehaviour keeps the element
 * and, through the required PlayerInventoryItemsChangedCount, re-renders the owned line whenever
 * an inventory item with the same id changes. Controls does the rendering. Its wishlist handler
 * adds the element to the player's network wishlist and rebuilds CollectionWishlist, and its ask
 * handler either opens a friend panel or shows a connection error.
 */
using System;
using UnityEngine;
using Veltafen.DataResources;

namespace Veltafen
{
	[AddComponentMenu("Game/Panels/ChargeElementsInfoPanel/Element View"), RequireComponent(typeof(PlayerInventoryItemsChangedCount))]
	public class ChargeElementInfoView : MonoBehaviour, IGameObject, IDataView<ChargeElementInfo>
	{
		public ChargeElementInfoView.Controls controls;

		private ChargeElementInfo iData;

		public void Init(ChargeElementInfo data)
		{
			this.iData = data;
			this.controls.Init(data, this);
			// Registered after the controls are set up, so the first change event finds the label
			// ready.
			base.GetComponent<PlayerInventoryItemsChangedCount>().RegisterAction(new Action<string, int, InventoryItemType>(this.OnPlayerInventoryChanged));
		}

		public void ResetView()
		{
			this.controls.Reset();
		}

		public GameObject GetGameObject()
		{
			return base.gameObject;
		}

		/// <summary>
		/// Only changes whose id matches the stored element trigger a refresh; the count and the
		/// item type are not used.
		/// </summary>
		private void OnPlayerInventoryChanged(string iid, int count, InventoryItemType iType)
		{
			if (iid == this.iData.GetId())
			{
				this.controls.UpdateHasText();
			}
		}

		[Serializable]
		public class Controls : BaseViewControls<ChargeElementInfo>
		{
			public SpriteText elementName;

			public SpriteBase icon;

			public SpriteText youHaveText;

			public UIButton addToWishlistButton;

			public UIButton askToFriendsButton;

			public ChargeElementSelectView selectView;

			/// <summary>
			/// The owned count comes from the other-items inventory and the total from the
			/// element's required count. For example, owning 1 of 3 fills the localized text with
			/// %count%=1 and %total%=3 and turns it red, while owning 3 or more turns it black.
			/// </summary>
			public void UpdateHasText()
			{
				int itemCount = Game.GetInventoryManager().GetOtherManager().GetItemCount(this.data.GetId());
				int count = this.data.GetCount();
				string text = TextUtils.ReplaceVars(Veltafen.DataResources.Localization.GetText("you_have_from"), new string[]
				{
					"%count%",
					"%total%"
				}, new string[]
				{
					itemCount.ToString(),
					count.ToString()
				});
				this.youHaveText.Text = text;
				if (itemCount < count)
				{
					this.youHaveText.SetColor(new Color(1f, 0f, 0f, 1f));
				}
				else
				{
					this.youHaveText.SetColor(new Color(0f, 0f, 0f, 1f));
				}
			}

			public override void Init(ChargeElementInfo data, IGameObject parent)
			{
				base.Init(data, parent);
				this.elementName.Text = data.GetData().GetName();
				this.icon.SetTex(data.GetData().GetTexture());
				this.UpdateHasText();
				this.addToWishlistButton.SetValueChangedDelegate(new EZValueChangedDelegate(this.OnAddToWishlist));
				this.askToFriendsButton.SetValueChangedDelegate(new EZValueChangedDelegate(this.OnAskToFriends));
				this.selectView.Init(data);
			}

			/// <summary>
			/// Clears the icon, the texts and the button handlers and resets the nested select
			/// view, so the view can be initialized again for another element.
			/// </summary>
			public override void Reset()
			{
				this.icon.SetTex(TexturesHolder.GetTransparentTexture());
				ObjectUtils.SetEmptySpriteTexts(new SpriteText[]
				{
					this.elementName,
					this.youHaveText
				});
				ObjectUtils.SetNullButtons(new UIButton[]
				{
					this.addToWishlistButton,
					this.askToFriendsButton
				});
				this.selectView.ResetView();
			}

			/// <summary>
			/// Does nothing without an initialized player, when the list is full, or when the
			/// element is already listed; this path shows no error message.
			/// </summary>
			private void OnAddToWishlist(IUIObject btn)
			{
				if (Game.StorageManager.PlayerInitialized())
				{
					Veltafen.Network.WishlistManager wishlistManager = NetworkSystem.Instance.GetWishlistManager();
					if (wishlistManager.IsNotFull(Game.StorageManager.GetUserManager().GetPlayerId()) && !wishlistManager.ContainsElement(Game.StorageManager.GetUserManager().GetPlayerId(), this.data.GetId()))
					{
						wishlistManager.Add(Game.StorageManager.GetUserManager().GetPlayerId(), this.data.GetId());
						NetworkSystem.Instance.WriteWishlist(Game.StorageManager.GetUserManager().GetPlayerId());
						Singleton<CollectionWishlist>.GetSingleton(false).Init(wishlistManager.GetWishlist(Game.StorageManager.GetUserManager().GetPlayerId()));
					}
				}
			}

			private void OnAskToFriends(IUIObject btn)
			{
				// Opens the ask panel only if none is open and the player is initialized; the
				// panel spawns at (0, 120, -40).
				if (!Game.GetWindowState().ExistWindow("ASK_FRIEND_PANEL") && Game.StorageManager.PlayerInitialized())
				{
					GameObject gameObject = UnityEngine.Object.Instantiate(PrefabsHolder.GetAskFriendsPanel(), new Vector3(0f, 120f, -40f), Quaternion.identity) as GameObject;
					AskFriendPanel.InitData initData = new AskFriendPanel.InitData
					{
						Friends = NetworkSystem.Instance.GetFriendsManager().GetFriends(),
						Element = this.data.GetData()
					};
					gameObject.GetComponent<AskFriendPanel>().Init(initData);
					gameObject.GetComponent<AskFriendPanel>().Show(null);
				}
				else if (!Game.StorageManager.PlayerInitialized() || !NetworkSystem.IsInternetAccess)
				{
					ObjectUtils.ShowInternetConnectionError();
				}
			}
		}
	}
}
