/*
 * Shows one alchemy recipe at a time. Each page is an entry from the bonus list: its formula's
 * ingredients fill the ingredient views and the bonus fills the bonus view. The page index is the
 * shared state, and paging, the combine-button check and the combine itself all read the bonus at
 * that index. Combining plays the combine animation, which locks input, and only when it ends are
 * the ingredients taken, one bonus given and the game saved. Create builds, initialises and shows
 * the panel, Hide removes it after its dismiss transition, and OnDestroy unloads its prefab.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Veltafen.DataResources;
using Veltafen.Network;

namespace Veltafen {
	public class AlchemyPanel : BasePanel<object> {
		public AlchemyPanelIngredientView[] views;
		public UIButton nextButton;
		public UIButton prevButton;
		public UIButton closeButton;
		public UIButton combineButton;
		public AlchemyBonusView bonusView;
		public AlchemyWishlist alchemyWishlist;
		public UIButton storeButton;

		public const string PANEL_NAME = "ALCHEMY_PANEL";

		AlchemyCombineAnimationController animationController;
		/// <summary>
		/// Index into the bonus list that Init, paging and combining all read, so it must stay
		/// within 0..Count-1.
		/// </summary>
		int currentPage = 0;

		public override string GetPanelName() {
			return PANEL_NAME;
		}

		public override void Init(object initData) {
			base.Init(initData);

			// Listens for inventory changes so the combine button follows ingredient counts while
			// the panel is open.
			GetComponent<PlayerInventoryItemsChangedCount>().RegisterAction(OnInventoryChanged);
			// Added at runtime; onCombineButton hands it the ingredient views to animate.
			animationController = gameObject.AddComponent<AlchemyCombineAnimationController>();

			nextButton.SetValueChangedDelegate(onLoadNext);
			prevButton.SetValueChangedDelegate(onLoadPrev);
			closeButton.SetValueChangedDelegate(onHide);
			if (storeButton) {
				storeButton.SetValueChangedDelegate(onShopButton);
			}
			UpdateCombineButton();

			LoadPage(currentPage);
			if (alchemyWishlist) {
				if (Game.StorageManager.PlayerInitialized()) {
					var wishlistManager = NetworkSystem.Instance.GetWishlistManager();
					Debug.Log(wishlistManager);
					alchemyWishlist.Init(wishlistManager.GetWishlist(Game.StorageManager.GetUserManager().GetPlayerId()));
				} else {
					alchemyWishlist.ResetView();
				}
			}
			
		}

		void UpdateCombineButton() {
			// Enabling and disabling also swaps the handler, so a disabled button has no delegate
			// at all.
			BonusData bd = Res.GetStoreResourceManager().GetBonusManager().GetBonuses()[currentPage];
			if (PlayerCanCombineFormula(bd)) {
				combineButton.controlIsEnabled = true;
				combineButton.SetValueChangedDelegate(onCombineButton);
			} else {
				combineButton.SetValueChangedDelegate(null);
				combineButton.controlIsEnabled = false;
			}
		}

		void onCombineButton(IUIObject btn) {
			BonusData bonus = Res.GetStoreResourceManager().GetBonusManager().GetBonuses()[currentPage];
			// Complete locks input for the length of the animation, so this check also stops a
			// second combine from starting mid-animation.
			if (!Game.GetGameState().IsInputLocked()) {
				animationController.Complete(views, delegate() {
					// Runs only after the animation finishes: each formula entry's count is
					// removed, then exactly one of the bonus is added and the game saved.
					foreach (BonusFormulaEntry fe in bonus.GetFormula().GetEntries()) {
						Game.GetInventoryManager().GetIngredientManager().RemoveItem(fe.GetIngredientId(), fe.GetIngredientCount());
					}
					Game.GetInventoryManager().GetBonusManager().AddItem(bonus.GetId(), 1);
					Game.Save();
				});
			}
		}

		void OnInventoryChanged(string id, int count, InventoryItemType type) {
			if (type == InventoryItemType.ingredient) {
				UpdateCombineButton();
			}
		}

		void onLoadNext(IUIObject btn) {
			if (!Game.GetGameState().IsInputLocked()) {
				// Wraps around: with 5 bonuses, page 4 steps to 5 and is reset to 0.
				currentPage++;
				if (currentPage >= Res.GetStoreResourceManager().GetBonusManager().GetBonuses().Count) {
					currentPage = 0;
				}
				LoadPage(currentPage);
			}
		}

		void onLoadPrev(IUIObject btn) {
			if (!Game.GetGameState().IsInputLocked()) {
				currentPage--;
				if (currentPage < 0) {
					// With 5 bonuses, stepping back from page 0 gives -1, which lands on page 4.
					currentPage = Res.GetStoreResourceManager().GetBonusManager().GetBonuses().Count - 1;
				}
				LoadPage(currentPage);
			}
		}

		void onHide(IUIObject btn) {
			if (!Game.GetGameState().IsInputLocked()) {
				Hide(null);
			}
		}

		void onShopButton(IUIObject btn) {
			if (!Game.GetGameState().IsInputLocked()) {
				Shop.Create(OpenedTabType.Ingredient);
			}
		}

		void LoadPage(int pg) {
			BonusData bd = Res.GetStoreResourceManager().GetBonusManager().GetBonuses()[pg];
			List<BonusFormulaEntry> fes = bd.GetFormula().GetEntries();
			// Fills views by formula position, so the formula must not have more entries than
			// there are views.
			for (int i = 0; i < fes.Count; ++i) {
				IngredientData id = Res.GetStoreResourceManager().GetIngredientManager().GetIngredient(fes[i].GetIngredientId());
				AlchemyPanelIngredientView.Data d = new AlchemyPanelIngredientView.Data {
					Bonus = bd,
					Ingredient = id
				};
				views[i].Init(d);
			}

			bonusView.Init(bd);
			// Recomputed because the new page's formula may need different ingredients.
			UpdateCombineButton();
		}

		/// <summary>
		/// True only if every entry is met, and an empty formula yields true. Example: an entry
		/// needing 3 with 2 in stock breaks out at once with false.
		/// </summary>
		bool PlayerCanCombineFormula(BonusData bonus) {
			List<BonusFormulaEntry> fes = bonus.GetFormula().GetEntries();
			bool haveCount = true;
			foreach (BonusFormulaEntry fe in fes) {
				int c = Game.GetInventoryManager().GetIngredientManager().GetItemCount(fe.GetIngredientId());
				if (c < fe.GetIngredientCount()) {
					haveCount = false;
					break;
				}
			}

			return haveCount;
		}

		public static void Create() {
			// Placed at z -30; the HD build keeps that depth but moves the panel to y 120.
			GameObject obj = ObjectUtils.CreateGameObject(PrefabsHolder.GetAlchemyPanelPrefab(), 0f, 0f, -30f);
			if (CrSettings.EnableHDBuild) {
				obj.transform.position = new Vector3(0f, 120f, -30f);
			}
            obj.GetComponent<AlchemyPanel>().Init(null);
            obj.GetComponent<AlchemyPanel>().Show(null);		
		}

		public override void Hide(Action<object> completeAction) {
            // The delegate is registered before DismissForward so this cleanup runs when that
            // transition ends, finishing with the panel's own destruction.
            this.Panel().AddTempTransitionDelegate(delegate(UIPanelBase p, EZTransition t) {
                Game.GetWindowState().RemoveWindow(GetPanelName());
				dark.Destroy();
				if (completeAction != null) {
					completeAction(null);
				}
				if (Singleton<SoundManager>.GetSingleton()) {
					Singleton<SoundManager>.GetSingleton().PlayPanelDisappear();
				}
				Singleton<MemoryManager>.GetSingleton().Unload();
				Destroy(gameObject);
            });
            this.Panel().DismissForward();
		}
		void OnDestroy() {
			animationController = null;
			views = null;
			nextButton = null;
			prevButton = null;
			closeButton = null;
			combineButton = null;
			bonusView = null;
			alchemyWishlist = null;
			storeButton = null;
			// Unloads the prefab that Create instantiated.
			PrefabsHolder.UnloadAlchemyPanelPrefab();
		}
	}
}
