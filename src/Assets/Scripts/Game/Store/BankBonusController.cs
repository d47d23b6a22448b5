/*
 * Runs a time-limited bank bonus: a notifier icon that opens the bank, and a panel shown at most
 * once per calendar day. The first instance survives scene loads. Its init coroutine waits for the
 * game controller, then either writes debug start and end dates or asks NetworkSystem to refresh
 * them, and attaches the icon's click action. On each level load it reads the dates from
 * SaveManager and shows or hides the icon based on location and BankBonusIsValid. If the stored
 * last-shown date is not today, it records today and queues the panel coroutine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using Veltafen.DataResources;
namespace Veltafen {

	public class BankBonusController : Singleton<BankBonusController> {

		[SerializeField] private BankBonusNotifier bankBonusIcon;
		private DateTime endOfBankBonusDate;
		private DateTime startOfBankBonusDate;
		private DateTime currentDate;

		#region Monobehaiv

		/// <summary>
		/// This static guard is shared by all instances, and later copies destroy themselves in
		/// Awake.
		/// </summary>
		static bool started = false;
		void Awake()
		{			
			if(!started)
			{
				started = true;
				DontDestroyOnLoad(gameObject);
				StartCoroutine(cor_Init());
				
			}else{
				Destroy(gameObject);
				return;
			}			
		}
		
		#endregion
		
		
		#region Init
		
		IEnumerator cor_Init()
		{		
			while(!Singleton<GameController>.GetSingleton(false).GameInitialized)
			{
				yield return new WaitForSeconds(0.2f);
			}
			// Debug mode makes the bonus window span ten days before and after now.
			if(GameStoreSettings.DebugBankBonusTime) { // Debug
				SaveManager.SetString("END_OF_BANK_BONUS_DATE", DateTime.Now.AddDays(10).ToString(), true); // Debug
				SaveManager.SetString("START_OF_BANK_BONUS_DATE", DateTime.Now.AddDays(-10).ToString(), true);
			} else {
				NetworkSystem.Instance.RefreshBankBonusTime();

			}
			// A click opens the bank only when no other window is open.
			bankBonusIcon.Init (delegate {
				if (!Game.GetWindowState().ExistWindows()) {				
					Bank.ShowBank();
				}
			});

		}
		
		#endregion
		IEnumerator CorShowBankBonusPanel() {
			if(Game.GetManualManager().IsQuestsGenerationAllowed()) {
				// Waits for a hallway or plaza scene, then for all windows to close, then creates
				// the panel unless one already exists.
				while(Res.GetLocationManager().GetLocationType(Singleton<SceneManager>.GetSingleton(false).GetSceneId()) != LocationType.hallway &&
				      Res.GetLocationManager().GetLocationType(Singleton<SceneManager>.GetSingleton(false).GetSceneId()) != LocationType.plaza) {
					yield return new WaitForSeconds(1);
				}
				do {
					yield return new WaitForSeconds(0.1f);
				} while(Game.GetWindowState().ExistWindows());
				if(!Game.GetWindowState().ExistWindow("BANK_BONUS_PANEL")) {
					BankBonusPanel.Create();
				}
			}
		}

		/// <summary>
		/// The dates are read again from SaveManager on every scene load, so endOfBankBonusDate is
		/// only as current as the last load.
		/// </summary>
		void OnLevelWasLoaded(int level) {
			if(!IsValidLocationForIcons()) {
				bankBonusIcon.Hide();
				return;
			}
			// A missing key parses to a date far in the past, which makes BankBonusIsValid false.
			startOfBankBonusDate = DateTime.Parse(SaveManager.GetString("START_OF_BANK_BONUS_DATE", "02/01/1900 19:30:00"));
			endOfBankBonusDate = DateTime.Parse(SaveManager.GetString("END_OF_BANK_BONUS_DATE", "02/01/1900 19:30:00"));
			if(!BankBonusIsValid()) {
				bankBonusIcon.Hide();
				return;
			}
			bankBonusIcon.Show();
			// Only calendar dates are compared, so the panel is queued once per day, on the first
			// qualifying scene load.
			if(DateTime.Parse(SaveManager.GetString("BANK_BONUS_LAST_DATE", "02/01/1900 19:30:00")).Date != DateTime.Now.Date) {
				WriteLastDate();
				StartCoroutine(CorShowBankBonusPanel());
			}
		}

		private void WriteLastDate() {
			SaveManager.SetString("BANK_BONUS_LAST_DATE", DateTime.Now.ToString(), true);
		}

		private bool IsValidLocationForIcons() {
			// Returns false if either singleton is absent or the game is not initialized, so scene
			// loads before init hide the icon.
			if(!Singleton<GameController>.GetSingleton(false)) {
				return false;
			}
			if(!Singleton<SceneManager>.GetSingleton(false)) {
				return false;
			}
			if(!Singleton<GameController>.GetSingleton(false).GameInitialized) {
				return false;
			}
			LocationType locType = Res.GetLocationManager().GetLocationType(Singleton<SceneManager>.GetSingleton(false).GetSceneId());
			return locType == LocationType.plaza || locType == LocationType.hallway;
		}

		public DateTime GetBankBonusEndDate () {
			return endOfBankBonusDate;
		}

		/// <summary>
		/// Both gaps must be at least one second, so now must lie inside the start and end window.
		/// For example, an end 0.5 s away gives toCurrDate 0.5 and fails. Quest generation must
		/// also be allowed and the player must be level 6 or higher. Neither the first-purchase
		/// bonus nor a discount may be valid.
		/// </summary>
		public bool BankBonusIsValid() {
			double toCurrDate = (endOfBankBonusDate - DateTime.Now).TotalSeconds;
			double fromCurrDate = (DateTime.Now - startOfBankBonusDate).TotalSeconds;
			return fromCurrDate >= 1 && 
					toCurrDate >= 1 && 
					Game.GetManualManager().IsQuestsGenerationAllowed() && 
					Game.GetPlayerStats().GetLevel() >= 6 && 
					!Singleton<FirstPurchaseBonusController>.GetSingleton(false).FirstPurchaseBonusIsValid() && 
					!Singleton<DiscountController>.GetSingleton(false).DiscountIsValid();
		}
		
	}
}
