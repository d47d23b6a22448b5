/*
 * Runs a 48-hour first-purchase bonus window as a singleton that persists across scenes. The start
 * time is saved in SaveManager under FIRST_PURCHASE_BONUS_START_DATE. It is written on the first
 * level load in a hallway or menu scene after the player reaches level 5, and that load also
 * queues the bonus panel. Each such load shows the notifier icon while the window is open and
 * hides it otherwise. DiscountController checks FirstPurchaseBonusIsValid to keep its discount off
 * during this window.
 */
using UnityEngine;
using System;
using System.Collections;


namespace Veltafen {

	public class FirstPurchaseBonusController : Singleton<FirstPurchaseBonusController>{

		private bool IsFirstPurchaseBonusValid;
		private System.DateTime startOfBonusDate;
		private System.DateTime currentDate;

		[SerializeField] private FirstPurchaseBonusNotifier notifierIcon;

		/// <summary>
		/// Static guard: only the first instance survives, and copies from reloaded scenes destroy
		/// themselves in Awake.
		/// </summary>
		private static bool started = false;

		void Awake () {
			if(!started){
			   	started = true;

			   	DontDestroyOnLoad(gameObject);

				StartCoroutine(cor_Init());
			}else{
			   	Destroy(gameObject); 
			}
		}

		IEnumerator cor_Init(){
			while(!GameController.GetSingleton(false).GameInitialized){
				yield return new WaitForSeconds(0.2f);
			}

			notifierIcon.Init(() => {
				if(!Game.GetWindowState().ExistWindows()){
					FirstPurchaseBonusPanel.Create();
				}
			});

			// Loads the saved start date; when none is saved, the fallback date lies far in the
			// past, so the window stays closed.
			startOfBonusDate = System.DateTime.Parse(SaveManager.GetString("FIRST_PURCHASE_BONUS_START_DATE", "02/01/1900 19:30:00"));
		}

		IEnumerator CorShowDiscountPanel (){
			if (Game.GetPlayerStats().GetLevel() >= 5) {
				while (Veltafen.DataResources.Res.GetLocationManager().GetLocationType(SceneManager.GetSingleton(false).GetSceneId()) != Veltafen.DataResources.LocationType.hallway 
				       && Veltafen.DataResources.Res.GetLocationManager().GetLocationType(SceneManager.GetSingleton(false).GetSceneId()) != Veltafen.DataResources.LocationType.shop) {
					yield return new WaitForSeconds(1f);
				}
				
				do {
					yield return new WaitForSeconds(0.1f);
				} while (Game.GetWindowState().ExistWindows());
				
				if(!Game.GetWindowState().ExistWindow(FirstPurchaseBonusPanel.PANEL_NAME)){
					FirstPurchaseBonusPanel.Create();
					// The flag is set only when this coroutine opens the panel itself.
					IsFirstPurchaseBonusValid = true;
				}
			}
		}

		bool IsValidLocationForIcons(){
			if(!GameController.GetSingleton(false)) {
				return false;
			}
			
			if(!SceneManager.GetSingleton(false)) {
				return false;
			}
			
			if(!GameController.GetSingleton(false).GameInitialized) {
				return false;
			}
			
			Veltafen.DataResources.LocationType type = Veltafen.DataResources.Res.GetLocationManager().GetLocationType(SceneManager.GetSingleton(false).GetSceneId());
			if(type == Veltafen.DataResources.LocationType.hallway|| type == Veltafen.DataResources.LocationType.menu) {
				return true;
			}
			
			return false;
		}
		
		void OnLevelWasLoaded(int level){
			if(!IsValidLocationForIcons()){
				notifierIcon.Hide();
				return;
			}
			// The key check makes this a one-time start: later loads reuse the saved date instead
			// of restarting the 48 hours.
			if(!SaveManager.HasKey("FIRST_PURCHASE_BONUS_START_DATE") && Game.GetPlayerStats().GetLevel() >= 5){
				startOfBonusDate = System.DateTime.Now;
				SaveManager.SetString("FIRST_PURCHASE_BONUS_START_DATE", startOfBonusDate.ToString(), true);
				ShowPanel();
			}
			if(FirstPurchaseBonusIsValid()){
				notifierIcon.Show();
			}else{
				notifierIcon.Hide();
			}
		}

		public void ShowPanel(){
			StartCoroutine(CorShowDiscountPanel());
		}

		public bool FirstPurchaseBonusIsValid () {
			// Counts whole minutes since the start; the window lasts 48 * 60 = 2880 minutes, so
			// 2879 minutes after the start is still valid and 2880 is not.
			int min = (int)(System.DateTime.Now - startOfBonusDate).TotalMinutes;
			
			return min < (48 * 60) && SaveManager.HasKey("FIRST_PURCHASE_BONUS_START_DATE") && Game.GetPlayerStats().GetLevel() >= 5;
		}

		public System.DateTime GetStartOfBonusDate () {
			return startOfBonusDate;
		}

		public void ResetFirstPurchaseBonus(){
			SaveManager.SetString("FIRST_PURCHASE_BONUS_START_DATE", "02/01/1900 19:30:00", true);
			startOfBonusDate = System.DateTime.Parse("02/01/1900 19:30:00");

			if (notifierIcon.IsVisible ()) {
				notifierIcon.Hide ();
			}
		}
	}
}
