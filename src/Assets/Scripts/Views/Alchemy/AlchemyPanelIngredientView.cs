/*
 * Drives one ingredient row of the alchemy panel. Init stores the bonus and ingredient pair, fills
 * in the name and animates the icon swap. When network features are enabled, Init also wires the
 * add-to-wishlist and gift buttons. The count label shows owned over required, where the required
 * figure is the bonus formula's entry for this ingredient, and it switches between the has and no
 * panes. Init refreshes the count at once and again ten frames later through GameController. The
 * gift path opens a friends panel with the current stock, and the add path writes the ingredient
 * into the player's network wishlist and rebuilds the AlchemyWishlist view.
 */
using System.Collections;
using UnityEngine;
using Veltafen.DataResources;

namespace Veltafen
{
	[RequireComponent(typeof(PlayerInventoryItemsChangedCount))]
	public class AlchemyPanelIngredientView : MonoBehaviour
	{
		/// <summary>
		/// Set by Init. Both button handlers and UpdateCountText read it, so none of them may run
		/// before Init.
		/// </summary>
		private AlchemyPanelIngredientView.Data viewData;

		public SpriteText ingredientNameText;

		public SpriteText countText;

		public UIButton addButton;

		public UIButton giftButton;

		public SpriteBase icon;

		/// <summary>
		/// Shown when the owned count covers the formula requirement, with noPan shown otherwise;
		/// after UpdateCountText exactly one of the two is active.
		/// </summary>
		public GameObject hasPan;

		public GameObject noPan;

		public AlchemyPanelIngredientView.Data GetData()
		{
			return this.viewData;
		}

		public void Init(AlchemyPanelIngredientView.Data data)
		{
			this.viewData = data;
			this.ingredientNameText.Text = data.Ingredient.GetName();
			this.SetTexture(data.Ingredient.GetTexture());
			// When network features are disabled, this code attaches no handlers to the two
			// buttons.
			if (GameSettings.EnableNetworkFeature)
			{
				this.addButton.SetValueChangedDelegate(new EZValueChangedDelegate(this.onAddButton));
				this.giftButton.SetValueChangedDelegate(new EZValueChangedDelegate(this.OnGiftButton));
			}
			// The count is set now and again after 10 frames via GameController, so a stock value
			// that changes shortly after Init still reaches the label.
			this.UpdateCountText();
			Singleton<GameController>.GetSingleton(false).ExecuteAfterFrames(delegate
			{
				this.UpdateCountText();
			}, 10);
		}

		/// <summary>
		/// Does nothing while input is locked. For an initialized player it opens the gift panel
		/// only if none is open yet and at least one unit is owned; zero stock is silently ignored.
		/// Without an initialized player it shows a localized message box with a close button
		/// instead.
		/// </summary>
		private void OnGiftButton(IUIObject btn)
		{
			if (!Game.GetGameState().IsInputLocked())
			{
				if (Game.StorageManager.PlayerInitialized())
				{
					if (!Game.GetWindowState().ExistWindow("GIFT_FRIENDS_PANEL"))
					{
						if (Game.GetInventoryManager().GetIngredientManager().GetItemCount(this.viewData.Ingredient.GetId()) > 0)
						{
							// The panel spawns at (0, 120, -35). ElementCount is read again here,
							// so it matches the stock at the moment of the click.
							GameObject gameObject = UnityEngine.Object.Instantiate(PrefabsHolder.GetGiftFriendsPanel(), new Vector3(0f, 120f, -35f), Quaternion.identity) as GameObject;
							GiftFriendsPanel.InitData initData = new GiftFriendsPanel.InitData
							{
								Friends = NetworkSystem.Instance.GetFriendsManager().GetFriends(),
								Element = this.viewData.Ingredient,
								ElementCount = Game.GetInventoryManager().GetIngredientManager().GetItemCount(this.viewData.Ingredient.GetId())
							};
							gameObject.GetComponent<GiftFriendsPanel>().Init(initData);
							gameObject.GetComponent<GiftFriendsPanel>().Show(null);
						}
					}
				}
				else
				{
					MessageBoxPanel.Data data = new MessageBoxPanel.Data
					{
						Message = Veltafen.DataResources.Localization.GetText("s6_gift_error"),
						PositiveButtonTitle = Veltafen.DataResources.Localization.GetText("btn_close"),
						PositiveButtonAction = null
					};
					MessageBoxPanel.Create(data);
				}
			}
		}

		/// <summary>
		/// Skips everything while input is locked. For an initialized player the ingredient is
		/// added only when the wishlist has room and does not already hold it, so a full list or a
		/// duplicate is silently ignored. Otherwise the HUD shows a connection error.
		/// </summary>
		private void onAddButton(IUIObject btn)
		{
			if (!Game.GetGameState().IsInputLocked())
			{
				if (Game.StorageManager.PlayerInitialized())
				{
					Veltafen.Network.WishlistManager wishlistManager = NetworkSystem.Instance.GetWishlistManager();
					long playerId = Game.StorageManager.GetUserManager().GetPlayerId();
					if (wishlistManager.IsNotFull(playerId) && !wishlistManager.ContainsElement(playerId, this.viewData.Ingredient.GetId()))
					{
						wishlistManager.Add(playerId, this.viewData.Ingredient.GetId());
						// The updated list is written through NetworkSystem first, and then the
						// wishlist view is rebuilt from it.
						NetworkSystem.Instance.WriteWishlist(playerId);
						Singleton<AlchemyWishlist>.GetSingleton(false).Init(wishlistManager.GetWishlist(playerId));
					}
				}
				else
				{
					Singleton<HUDPanel>.GetSingleton(false).ShowInternetConnectionError();
				}
			}
		}

		/// <summary>
		/// Reacts to ingredient changes only; other inventory types leave the label as it is.
		/// </summary>
		private void OnInventoryItemsChanged(string id, int count, InventoryItemType type)
		{
			if (type == InventoryItemType.ingredient)
			{
				this.UpdateCountText();
			}
		}

		private void UpdateGiftButton()
		{
		}

		/// <summary>
		/// Compares owned stock with how many of this ingredient the bonus formula needs. For
		/// example, owning 2 against a requirement of 3 activates noPan and shows "2/3". Owning 3
		/// or more activates hasPan, so equality counts as enough.
		/// </summary>
		private void UpdateCountText()
		{
			int itemCount = Game.GetInventoryManager().GetIngredientManager().GetItemCount(this.viewData.Ingredient.GetId());
			int entryCount = this.viewData.Bonus.GetFormula().GetEntryCount(this.viewData.Ingredient.GetId());
			if (itemCount >= entryCount)
			{
				this.hasPan.SetActiveRecursively(true);
				this.noPan.SetActiveRecursively(false);
			}
			else
			{
				this.hasPan.SetActiveRecursively(false);
				this.noPan.SetActiveRecursively(true);
			}
			this.countText.Text = itemCount.ToString() + "/" + entryCount.ToString();
		}

		private void SetTexture(Texture2D tex)
		{
			// Runs as a coroutine on this component, so the swap stops if the object is disabled
			// or destroyed.
			base.StartCoroutine(this.CorSetTexture(tex));
		}

		/// <summary>
		/// Shrinks the icon, swaps the texture while it is small, then grows it back. Any running
		/// animation is stopped and the scale is reset to one first. Earlier Minimize and Maximize
		/// clips are removed so the names can be reused on repeated calls.
		/// </summary>
		private IEnumerator CorSetTexture(Texture2D tex)
		{
			if (this.icon.GetComponent<Animation>())
			{
				this.icon.GetComponent<Animation>().Stop();
			}
			this.icon.transform.localScale = Vector3.one;
			if (!this.icon.GetComponent<Animation>())
			{
				this.icon.gameObject.AddComponent<Animation>();
			}
			AnimationClip oldClip = this.icon.GetComponent<Animation>().GetClip("Minimize");
			if (oldClip)
			{
				this.icon.GetComponent<Animation>().RemoveClip(oldClip);
			}
			AnimationClip oldClip2 = this.icon.GetComponent<Animation>().GetClip("Maximize");
			if (oldClip2)
			{
				this.icon.GetComponent<Animation>().RemoveClip(oldClip2);
			}
			// Over 0.3 s, x and y ease from 1 to 0.1 while z stays at 1, leaving the icon at a
			// tenth of its width and height.
			AnimationCurve sxCurve = AnimationCurve.EaseInOut(0f, 1f, 0.3f, 0.1f);
			AnimationCurve syCurve = AnimationCurve.EaseInOut(0f, 1f, 0.3f, 0.1f);
			AnimationCurve szCurve = AnimationCurve.EaseInOut(0f, 1f, 0.3f, 1f);
			AnimationClip clip = new AnimationClip();
			clip.legacy = true;
			clip.SetCurves(typeof(Transform), new string[]
			{
				"localScale.x",
				"localScale.y",
				"localScale.z"
			}, new AnimationCurve[]
			{
				sxCurve,
				syCurve,
				szCurve
			});
			this.icon.GetComponent<Animation>().AddClip(clip, "Minimize");
			this.icon.GetComponent<Animation>().Play("Minimize");

			// Waits the length of the shrink clip so the texture changes while the icon is at its
			// smallest.
			yield return new WaitForSeconds(0.3f);

			this.icon.SetTex(tex);
			// Mirrors the shrink: x and y ease from 0.1 back to 1 over 0.3 s.
			sxCurve = AnimationCurve.EaseInOut(0f, 0.1f, 0.3f, 1f);
			syCurve = AnimationCurve.EaseInOut(0f, 0.1f, 0.3f, 1f);
			szCurve = AnimationCurve.EaseInOut(0f, 1f, 0.3f, 1f);
			clip = new AnimationClip();
			clip.legacy = true;
			clip.SetCurves(typeof(Transform), new string[]
			{
				"localScale.x",
				"localScale.y",
				"localScale.z"
			}, new AnimationCurve[]
			{
				sxCurve,
				syCurve,
				szCurve
			});
			this.icon.GetComponent<Animation>().AddClip(clip, "Maximize");
			this.icon.GetComponent<Animation>().Play("Maximize");
		}

		/// <summary>
		/// Drops the references to the serialized controls when the view is destroyed.
		/// </summary>
		private void OnDestroy()
		{
			this.ingredientNameText = null;
			this.countText = null;
			this.addButton = null;
			this.giftButton = null;
			this.icon = null;
			this.hasPan = null;
			this.noPan = null;
		}

		/// <summary>
		/// Pairs the bonus, whose formula sets the required count, with the ingredient shown in the
		/// row.
		/// </summary>
		public class Data
		{
			public Veltafen.DataResources.BonusData Bonus
			{
				get;
				set;
			}

			public IngredientData Ingredient
			{
				get;
				set;
			}
		}
	}
}
