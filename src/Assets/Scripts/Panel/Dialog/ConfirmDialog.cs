/*
 * Shows a modal confirmation dialog built from an InitData. ShowDialog instantiates the prefab
 * only when no window named PANEL_NAME is registered, then calls Init and Show in that order. Init
 * hands the data to Controls, which picks the visible action button and wires both close buttons.
 * Show registers the window name and plays the bring-in transition. A button press calls Hide with
 * the positive or negative action, and after the dismiss transition Hide unregisters the name,
 * removes the dark texture, runs the action and destroys the object.
 */
using Veltafen.DataResources;
using UnityEngine;
using System;

namespace Veltafen
{
	[RequireComponent(typeof(UIPanel))]
	[AddComponentMenu("Game/Panels/Confirm Dialog")]
	public class ConfirmDialog : MonoBehaviour, IPanel, IGameObject, IHudPanel<ConfirmDialog.InitData>
	{
		/// <summary>
		/// Key under which the dialog registers in the game window state; ShowDialog checks it so a
		/// second copy does not open while one is registered.
		/// </summary>
		public const string PANEL_NAME = "CONFIRM_DIALOG";

		public Controls controls;

		private InitData initData;

		/// <summary>
		/// Its Create in Show is paired with the Destroy in Hide's transition callback.
		/// </summary>
		private DarkInSearchTextureManager dark = new DarkInSearchTextureManager();

		public void Init(InitData initData)
		{
			this.initData = initData;

			// Controls gets this dialog as parent so its button handlers can call Hide on it.
			controls.Init(initData, this);

            Game.GetManualManager().destroy_attention_potion_inventory_bonus_arrow();
		}

		public void Show(Action completeAction)
		{
			dark.Create(StandardPositions.LAYER_11 + Vector3.forward);

			Game.GetWindowState().AddWindow(PANEL_NAME);

			// The delegate is added before StartTransition so it is in place when the bring-in
			// transition ends; completeAction runs only then, and null is allowed.
			GetComponent<UIPanel>().AddTempTransitionDelegate(delegate(UIPanelBase p, EZTransition t)
			{
				if (completeAction != null)
				{
					completeAction();
				}
			});

            // The sound plays only when GetSingleton(false) returns an object; otherwise the
            // dialog opens silently.
            if (Singleton<SoundManager>.GetSingleton(false))
            {
                Singleton<SoundManager>.GetSingleton(false).PlayWindowAppear();
            }
			
			GetComponent<UIPanel>().StartTransition("Bring In Forward");
		}

		public void Hide(Action<object> completeAction)
		{
			// Cleanup waits for the dismiss transition: the window name is removed and the dark
			// texture destroyed, then completeAction receives null, and the game object is
			// destroyed last.
			GetComponent<UIPanel>().AddTempTransitionDelegate(delegate(UIPanelBase p, EZTransition t)
			{
				Game.GetWindowState().RemoveWindow(PANEL_NAME);
				dark.Destroy();

				if (completeAction != null)
				{
					completeAction(null);
				}

				Destroy(gameObject);
			});
			
			if (Singleton<SoundManager>.GetSingleton(false))
			{
				Singleton<SoundManager>.GetSingleton(false).PlayWindowDisappear(); 
			}
			
			GetComponent<UIPanel>().StartTransition("Dismiss Forward");
		}

		void OnDestroy()
		{
			// Every reference held by controls is cleared and controls itself set to null, then
			// the confirm dialog prefab is unloaded through PrefabsHolder.
			controls.applyButton = null;
			controls.buyButton = null;
			controls.closeBigButton = null;
			controls.closeSmallButton = null;
			controls.dialogText = null;
			controls.dialogTitle = null;
			controls.useButton = null;
			controls.view = null;

			controls = null;

			PrefabsHolder.UnloadConfirmDialogPrefab();
		}

		public GameObject GetGameObject()
		{
			return gameObject;
		}

		public static void ShowDialog(InitData data)
		{
			if (! Game.GetWindowState().ExistWindow(PANEL_NAME))
			{
				// Init must run before Show, because Show plays the transition with the buttons,
				// texts and image that Init has set.
				GameObject obj = (GameObject) GameObject.Instantiate(PrefabsHolder.GetConfirmDialogPrefab(), new Vector3(0, 120, -110), Quaternion.identity);
				obj.GetComponent<ConfirmDialog>().Init(data);
				obj.GetComponent<ConfirmDialog>().Show(null);
			}
		}

		public class InitData
		{
			public string DialogTitle { get; set; }
			public string DialogText { get; set; }
			public Texture2D DialogImage { get; set; }
			
			public DialogType DialogType { get; set; }

			public Action<object> PositiveAction { get; set; }
			public Action<object> NegativeAction { get; set; }
		}

		[System.Serializable]
		public class Controls : IViewControls<InitData>
		{
			public UIButton applyButton,
			                useButton,
				            buyButton,
			                closeBigButton,
			                closeSmallButton;

			private InitData data;
			private IGameObject parent;

			public SpriteBase view;

			public SpriteText dialogTitle, dialogText;

			public void Init(InitData data, IGameObject parent)
			{
				this.data = data;
				this.parent = parent;

				// For each type one of applyButton, buyButton and useButton stays active: the
				// matching one gets OnPositiveButton and the other two are deactivated. Reload,
				// Ask, SendGift, TakeGift and CompleteRoom all reuse useButton, relabelled with a
				// localized text through EnableButton. Each of the eight DialogType values has a
				// branch.
				if (data.DialogType == DialogType.Apply)
				{
					applyButton.SetValueChangedDelegate(OnPositiveButton);
					useButton.gameObject.SetActiveRecursively(false);
					buyButton.gameObject.SetActiveRecursively(false);
				} else 
				if (data.DialogType == DialogType.Buy)
				{
					buyButton.SetValueChangedDelegate(OnPositiveButton);
					applyButton.gameObject.SetActiveRecursively(false);
					useButton.gameObject.SetActiveRecursively(false);
				} else
				if (data.DialogType == DialogType.Use)
				{
					useButton.SetValueChangedDelegate(OnPositiveButton);
					applyButton.gameObject.SetActiveRecursively(false);
					buyButton.gameObject.SetActiveRecursively(false);
				} else
				if (data.DialogType == DialogType.Reload)
				{
					useButton.EnableButton(OnPositiveButton, Localization.GetText("Loc_ConfirmDialog_reloadButton"));
					
					applyButton.gameObject.SetActiveRecursively(false);
					buyButton.gameObject.SetActiveRecursively(false);
				} else
				if (data.DialogType == DialogType.Ask)
				{
					useButton.EnableButton(OnPositiveButton, Localization.GetText("Loc_ConfirmDialog_askButton"));
					
					applyButton.gameObject.SetActiveRecursively(false);
					buyButton.gameObject.SetActiveRecursively(false);
				} else
				if (data.DialogType == DialogType.SendGift)
				{
					useButton.EnableButton(OnPositiveButton, Localization.GetText("Loc_ConfirmDialog_sendButton"));
					
					applyButton.gameObject.SetActiveRecursively(false);
					buyButton.gameObject.SetActiveRecursively(false);
				} else
				if (data.DialogType == DialogType.TakeGift)
				{
					useButton.EnableButton(OnPositiveButton, Localization.GetText("Loc_ConfirmDialog_takeButton"));
					
					applyButton.gameObject.SetActiveRecursively(false);
					buyButton.gameObject.SetActiveRecursively(false);
				}else
				if (data.DialogType == DialogType.CompleteRoom)
				{
					useButton.EnableButton(OnPositiveButton, Localization.GetText("confirm_dialog_clover_use_confirm_button"));
					
					applyButton.gameObject.SetActiveRecursively(false);
					buyButton.gameObject.SetActiveRecursively(false);
				}

				// Both close buttons lead to the negative action, whatever the dialog type.
				closeBigButton.SetValueChangedDelegate(OnNegativeButton);
				closeSmallButton.SetValueChangedDelegate(OnNegativeButton);

				// Without an image the view gets the transparent texture, so the view's existing
				// texture is replaced rather than left in place.
				if (data.DialogImage != null)
				{
					view.SetTex(data.DialogImage);
				} else 
				{
					view.SetTex(TexturesHolder.GetTransparentTexture());	
				}

				dialogTitle.Text = data.DialogTitle;
				dialogText.Text = data.DialogText;
			}
			
			public void Reset()
			{
			}
			
			/// <summary>
			/// parent is the owning ConfirmDialog; Hide runs PositiveAction with a null argument
			/// once the dismiss transition ends.
			/// </summary>
			private void OnPositiveButton(IUIObject btn)
			{
				((IHudPanel<InitData>)parent).Hide(data.PositiveAction);
			}
			
			private void OnNegativeButton(IUIObject btn)
			{
				((IHudPanel<InitData>)parent).Hide(data.NegativeAction);
			}
		}

		public enum DialogType
		{
			Apply,
			Buy,
			Use,
			Reload,
			Ask,
			SendGift,
			TakeGift,
			CompleteRoom
		}
	}
}
