/*
 * Runs a timed discount and drives its notifier icon as a singleton that persists across scenes.
 * Awake keeps the first instance across scene loads and destroys later copies. cor_Init waits for
 * game initialization, makes an icon click open the bank, and either refreshes the stored start
 * and end dates or, in debug mode, writes them itself. On each level load the dates are read back
 * from SaveManager. The icon shows only while the discount is valid in a hallway or menu scene,
 * and the full panel is queued at most once per calendar day.
 */
using UnityEngine;
using System;
using System.Collections;

namespace Veltafen {

	public class DiscountController : Singleton<DiscountController>{

		[SerializeField] private DiscountNotifierPanel discountIcon;

		/// <summary>
		/// The guard is static, so it survives the duplicates that are destroyed when a scene
		/// holding this object loads again.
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

		private System.DateTime endOfDiscountDate;
		private System.DateTime startOfDiscountDate;
		private System.DateTime currentDate;



		IEnumerator cor_Init(){
			while(!GameController.GetSingleton(false).GameInitialized){
				yield return new WaitForSeconds(0.2f);
			}

			discountIcon.Init(() => {
				if(!Game.GetWindowState().ExistWindows()){
					Bank.ShowBank();
				}
			});


			// Debug mode opens a window from ten days ago to ten days ahead, so the date checks in
			// DiscountIsValid pass at once.
			if(GameStoreSettings.DebugDiscountTime){
				SaveManager.SetString("END_OF_DISCOUNT_DATE", DateTime.Now.AddDays(10).ToString(), true);
				SaveManager.SetString("START_OF_DISCOUNT_DATE", DateTime.Now.AddDays(-10).ToString(), true);

			}else{
				NetworkSystem.Instance.RefreshDiscountTime();
			}
		}

		IEnumerator CorShowDiscountPanel (){
			if (Game.GetManualManager ().IsQuestsGenerationAllowed()) {

				while (Veltafen.DataResources.Res.GetLocationManager().GetLocationType(SceneManager.GetSingleton(false).GetSceneId()) != Veltafen.DataResources.LocationType.hallway 
				       && Veltafen.DataResources.Res.GetLocationManager().GetLocationType(SceneManager.GetSingleton(false).GetSceneId()) != Veltafen.DataResources.LocationType.shop) {

					yield return new WaitForSeconds(1f);
				}
				
				// Waits at least one 0.1 s step, then keeps waiting until no window is open.
				do {
					yield return new WaitForSeconds(0.1f);
				} while (Game.GetWindowState().ExistWindows());
			
				if(!Game.GetWindowState().ExistWindow("DISCOUNT_PANEL")){
					DiscountPanel.Create();
				}
			}
		}

		void OnLevelWasLoaded(int level){
			if(!IsValidLocationForIcons()){
				discountIcon.Hide();
				return;
			}
			startOfDiscountDate = DateTime.Parse(SaveManager.GetString("START_OF_DISCOUNT_DATE", "02/01/1900 19:30:00"));
			endOfDiscountDate = DateTime.Parse(SaveManager.GetString("END_OF_DISCOUNT_DATE", "02/01/1900 19:30:00"));
			if(!DiscountIsValid()){
				discountIcon.Hide();
				return;
			}
			discountIcon.Show();
			// Compares calendar dates only, so the panel is queued on the first valid level load
			// of each day; WriteLastDate runs before the coroutine so later loads that day skip
			// it.
			if(DateTime.Parse(SaveManager.GetString("DISCOUNT_LAST_DATE", "02/01/1900 19:30:00")).Date != DateTime.Now.Date){
				WriteLastDate();
				StartCoroutine(CorShowDiscountPanel());
			}
		}

		void WriteLastDate(){
			SaveManager.SetString("DISCOUNT_LAST_DATE", DateTime.Now.ToString(), true);
		}

		public System.DateTime GetDiscountEndDate(){
			return endOfDiscountDate;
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

		public bool DiscountIsValid() {
			// Both spans are cut to whole minutes, so 30 seconds left gives min = 0, which already
			// counts as expired.
			int min = (int)(endOfDiscountDate - System.DateTime.Now).TotalMinutes;
			int minPassed = (int)(System.DateTime.Now - startOfDiscountDate).TotalMinutes;

			bool prev = minPassed >= 1;

			return prev && min >=1 && Game.GetManualManager().IsQuestsGenerationAllowed() && Game.GetPlayerStats().GetLevel() >= 6 
				&& !FirstPurchaseBonusController.GetSingleton(false).FirstPurchaseBonusIsValid();
		}
	}
}
