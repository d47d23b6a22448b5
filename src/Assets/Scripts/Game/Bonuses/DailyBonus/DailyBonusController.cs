/*
 * Shows a daily bonus panel at most once per elapsed day, cycling the reward day from 1 to 5 and
 * going back to 1 after a missed day. The first instance persists across scenes and, if daily
 * bonuses are enabled, runs a loop that waits for the game controller. Every 20 seconds, or 30
 * when quest generation is allowed, the loop checks for open windows and then runs the day check.
 * The last claim time and day are kept in SaveManager under two keys. The panel waits until the
 * player is in a hallway or plaza with no windows open.
 */
using UnityEngine;
using System.Collections;
using System;
using Veltafen.DataResources;
namespace Veltafen {

	[AddComponentMenu("Game/DailyBonus/Controller")]
	public class DailyBonusController : MonoBehaviour {

		#region static variables

		/// <summary>
		/// The date is written with DateTime.ToString and read back with DateTime.Parse, both using
		/// the current culture.
		/// </summary>
		private const string DATE_KEY = "DAILY_BONUS_DATE";
		private const string DAY_KEY = "DAILY_BONUS_DAY";
		#endregion

		static bool started = false;

		void Awake() {
			if(!started) {
				started = true;
				DontDestroyOnLoad(gameObject);
				if(GameSettings.EnableDailyBonus) {
					StartCoroutine(CorProcess());
				}
				
			} else {
				Destroy(gameObject);
			}
		}
		
		//start point, wait GameController
		IEnumerator CorProcess() {
			while(!Singleton<GameController>.GetSingleton(false).GameInitialized) {
				yield return new WaitForSeconds(1);
			}
			while(true) {
				if(Game.GetManualManager().IsQuestsGenerationAllowed()) {
					yield return new WaitForSeconds(10); // Waiding for tutorial is ended
					// The check is skipped while any window is open, and the next pass of the loop
					// tries again.
					if(!Game.GetWindowState().ExistWindows()) {
						yield return StartCoroutine(CorHandleDailyBonus());
					}
				}

				yield return new WaitForSeconds(20); // Waiting for current system calls only
			}
		}

		IEnumerator CorHandleDailyBonus() {
			
			// No stored date means a first run, so day 1 is recorded and shown at once.
			if(!SaveManager.HasKey(DATE_KEY))
			{
				WriteLastDateAndDay(1);
				yield return StartCoroutine(CorShowDailyBonusPanel(1));
			}else{
				DateTime oldDate = DateTime.Parse(SaveManager.GetString(DATE_KEY, DateTime.Now.ToString()));
				int oldDay = SaveManager.GetInt(DAY_KEY,1);

				// Only whole days count: 30 hours gives 1, while 23 hours gives 0, and then
				// nothing is written or shown.
				int daysCount = (DateTime.Now - oldDate).Days;

				if(daysCount == 1){
					oldDay ++;
					// After day 5 the cycle wraps, so a stored 5 followed by a one-day gap shows
					// day 1.
					if(oldDay>5) oldDay = 1;
					WriteLastDateAndDay(oldDay);
					yield return StartCoroutine(CorShowDailyBonusPanel(oldDay));
				}
				else if (daysCount>1){
					oldDay = 1;
					WriteLastDateAndDay(1);
					yield return StartCoroutine(CorShowDailyBonusPanel(oldDay));
				}
			}
		}		
		
		IEnumerator CorHandleMinutesBonus() {

			if(!SaveManager.HasKey(DATE_KEY))
			{
				WriteLastDateAndDay(1);
				yield return StartCoroutine(CorShowDailyBonusPanel(1));
			}else{
				int oldDay = SaveManager.GetInt(DAY_KEY,1);
				int minutesCount = 0;
				if(minutesCount == 1){
					oldDay ++;
					if(oldDay>5) oldDay = 1;
					WriteLastDateAndDay(oldDay);
					yield return StartCoroutine(CorShowDailyBonusPanel(oldDay));
				}
				else if (minutesCount>1){
					oldDay = 1;
					WriteLastDateAndDay(1);
					yield return StartCoroutine(CorShowDailyBonusPanel(oldDay));
				}
			}
		}
		
		private void WriteLastDateAndDay(int day)
		{
			// The date is written before the panel coroutine runs, so the day counts as used even
			// if that coroutine never creates the panel.
			SaveManager.SetString(DATE_KEY, DateTime.Now.ToString(), true);
			SaveManager.SetInt(DAY_KEY, day);
		}

		IEnumerator CorShowDailyBonusPanel (int day) {
			if(Game.GetManualManager().IsQuestsGenerationAllowed()) {
				// Checks once a second until the current scene's location is a hallway or a plaza.
				while(Res.GetLocationManager().GetLocationType(Singleton<SceneManager>.GetSingleton(false).GetSceneId()) != LocationType.hallway &&
				      Res.GetLocationManager().GetLocationType(Singleton<SceneManager>.GetSingleton(false).GetSceneId()) != LocationType.plaza) {
					
					yield return new WaitForSeconds(1);
				}
				// The do-while waits at least one 0.1 s step before its first check, then keeps
				// waiting until no window is open.
				do {
					yield return new WaitForSeconds(0.1f);
				} while(Game.GetWindowState().ExistWindows());
				if(!Game.GetWindowState().ExistWindow("DAILY_BONUS_PANEL")) {
					DailyBonusPanel.Create(day);
					// The event is sent only when that singleton is present.
					if(Singleton<XCODE>.GetSingleton(false)) {
						Singleton<XCODE>.GetSingleton(false).SendDailyBonusEvent(day);
					}
				}
			}
		}
	}
}
