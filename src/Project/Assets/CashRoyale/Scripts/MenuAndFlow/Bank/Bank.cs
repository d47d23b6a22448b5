/*
 * Base for the bank panel, run as a singleton. ShowBank is the entry point: it does nothing while
 * quest generation is disallowed or while a bank window is already registered. Otherwise it
 * refreshes the store bonus, instantiates the bank prefab, and then calls Init with null followed
 * by Show. Show registers the window, creates the dark backdrop, plays a sound, runs the subclass
 * hook and starts the in-transition. Hide starts the out-transition; when it ends, the panel
 * unregisters, clears the backdrop, unloads memory and destroys itself. IsVisible is true only
 * between the end of the Show transition and the end of the Hide transition.
 */
using System.Collections.Generic;
using Veltafen.DataResources;
using UnityEngine;
namespace Veltafen
{
	[RequireComponent(typeof(UIPanel))]
	public abstract class Bank : Singleton<Bank>
	{
		public const string PANEL_NAME = "BANK_PANEL";
		
		[SerializeField]protected SpriteText dollarCount;
		[SerializeField]protected SpriteText silverCount;

		private bool visible;
		

		protected DarkTextureManager dark = new DarkTextureManager ();

		public bool IsVisible ()
		{
			return visible;
		}

		public void RefreshCoins ()
		{
			dollarCount.Text = Game.GetPlayerStats ().GetGold ().ToString ();
			silverCount.Text = Game.GetPlayerStats ().GetSilver ().ToString ();
		}

		public static void ShowBank ()
		{
			if (!Game.GetManualManager ().IsQuestsGenerationAllowed ())
				return;
			// Checking the window registry keeps a second bank from opening while one is already
			// open.
			if (!Game.GetWindowState ().ExistWindow (PANEL_NAME)) {
				Singleton<GameStoreManager>.GetSingleton (false).RefreshBonus ();
				GameObject prefab = (GameObject)Instantiate (PrefabsHolder.GetBankPrefab ());
				// Init receives null, so subclasses must get their products from their own view
				// fields rather than from this argument.
				prefab.GetComponent<Bank> ().Init (null);
				prefab.GetComponent<Bank> ().Show (null);
			}
		}

		public abstract void Init (List<IBankProductData> initData);

		public void Show (System.Action completeAction)
		{
			Game.GetWindowState ().AddWindow (PANEL_NAME);
            dark.Create(StandardPositions.LAYER_10 + Vector3.forward);
			GetComponent<UIPanel> ().AddTempTransitionDelegate (delegate(UIPanelBase p, EZTransition t) {
				if (completeAction != null) {
					completeAction ();
				}
				visible = true;
			});
			if (Singleton<SoundManager>.GetSingleton (false)) {
				Singleton<SoundManager>.GetSingleton (false).PlayBankAppear ();
			}
			// The subclass hook runs before the transition starts.
			ShowAddedModule ();
			GetComponent<UIPanel> ().StartTransition ("Bring In Forward");
		}

		public void Hide (System.Action<object> completeAction)
		{
			GetComponent<UIPanel> ().AddTempTransitionDelegate (delegate(UIPanelBase p, EZTransition t) {
				Game.GetWindowState ().RemoveWindow (PANEL_NAME);
				dark.Destroy ();
				if (completeAction != null) {
					completeAction (null);
				}
				visible = false;
				Singleton<MemoryManager>.GetSingleton (false).Unload ();
				Destroy (gameObject);
			});
			if (Singleton<SoundManager>.GetSingleton (false)) {
				Singleton<SoundManager>.GetSingleton (false).PlayBankDisappear ();
			}
			GetComponent<UIPanel> ().StartTransition ("Dismiss Forward");
		}

		protected abstract void ShowAddedModule ();
	}
}
