/*
 * Runs a one-hour countdown to the hourly bonus and saves the remaining seconds and the last tick
 * time through SaveManager, so the countdown continues while the app is closed. Start and
 * OnDisableIntervalReceived rebuild remainingTime from wall-clock time. Update counts down and
 * saves about once a second. When the countdown reaches zero, Update swaps the timer button for
 * the claim button. ResetTimer starts a new hour.
 */
using UnityEngine;
using System;

namespace Veltafen
{	
	[RequireComponent(typeof(DisableIntervalReceivedHandler))]
	public class HourBonusNotifier : Singleton<HourBonusNotifier>
	{
		public UIButton silverBonusButton;
		
		public UIButton timerBonusButton;
		public SpriteText timerText;

		float timerDuration = 3600f;


		public float remainingTime;

		private TimeSpan ts;
		
		/// <summary>
		/// Seconds since the last save. The display refreshes while this is below 0.1, and a save
		/// happens once it reaches 1.
		/// </summary>
		private float innerTimer;
		
		private int remainSeconds;

		private int m;

		private int s;

		private bool bonus_ready;

		private string KEY = "HOUR_BONUS_REMAIN_TIME";
		private string DATE_KEY = "HOUR_BONUS_LAST_DATE";

		private static bool started = false;
		
		void Awake () 
		{
			if (!started) 
			{
				started = true;
				DontDestroyOnLoad (this.gameObject);
			}
			else {
				GameObject.Destroy (this.gameObject);
				return;
			}
		}

		public float GetInnerTimer() {
			return innerTimer;
		}

		void Start ()
		{
			silverBonusButton.SetValueChangedDelegate(OnSilverButton);
			timerBonusButton.SetValueChangedDelegate(OnTimerButton);
			
			GetComponent<DisableIntervalReceivedHandler>()
				.RegisterAction(OnDisableIntervalReceived);
			
			// Defaults to the full hour when nothing has been saved.
			remainSeconds = SaveManager.GetInt (KEY, (int)timerDuration);
			
			// A missing saved date means no countdown has run yet, so the timer button is shown
			// and a full hour starts.
			if (!SaveManager.HasKey (DATE_KEY)) {
				silverBonusButton.controlIsEnabled = false;
				silverBonusButton.gameObject.transform.localPosition = new Vector3(0,0,200);
				
				timerBonusButton.controlIsEnabled = true;
				timerBonusButton.gameObject.transform.localPosition = new Vector3(0, 0, -1);
				
				remainingTime = timerDuration;
				innerTimer = 0f;
			} else 
			{
				string dateStr = SaveManager.GetString(DATE_KEY, DateTime.Now.ToString());
				DateTime lastDate = DateTime.Parse(dateStr);
				float deltaTime = (float) (DateTime.Now - lastDate).TotalSeconds;
				
				// Example: 1800 s were saved and the last save was 600 s ago, which gives a
				// remainingTime of 1200. If more than an hour has passed, the countdown ends and 0
				// is stored.
				if (deltaTime > timerDuration)
				{
					remainingTime = 0;
					ts = TimeSpan.FromSeconds( remainingTime );
					remainSeconds = (int)ts.TotalSeconds;
					SaveManager.SetInt(KEY, remainSeconds);
				}
				else
				{
					remainingTime = remainSeconds;
					remainingTime -= deltaTime;
				}
			}
		}
		
		/// <summary>
		/// Recomputes remainingTime the same way Start does, when the interval handler calls back.
		/// </summary>
		void OnDisableIntervalReceived (float f)
		{
			if (!SaveManager.HasKey (DATE_KEY)) {
				silverBonusButton.controlIsEnabled = false;
				remainingTime = timerDuration;
				innerTimer = 0f;
			} else {
				string dateStr = SaveManager.GetString (DATE_KEY, DateTime.Now.ToString ());
				DateTime lastDate = DateTime.Parse (dateStr);
				float deltaTime = (float)(DateTime.Now - lastDate).TotalSeconds;
				
				if (deltaTime > timerDuration)
				{
					remainingTime = 0;
					ts = TimeSpan.FromSeconds( remainingTime );
					remainSeconds = (int)ts.TotalSeconds;
					SaveManager.SetInt(KEY, remainSeconds);
				}
				else
				{
					remainingTime = remainSeconds;
					remainingTime -= deltaTime;
				}
			}
		}
		
		void Update () 
		{
			// The display and buttons refresh only in the first 0.1 s of each one-second window.
			// The save stores ts from that refresh, not the live remainingTime.
			if (remainingTime >= 0) {
				if (innerTimer < 0.1f) {
					silverBonusButton.controlIsEnabled = false;
					silverBonusButton.gameObject.transform.localPosition = new Vector3(0,0,200);
					
					timerBonusButton.controlIsEnabled = true;
					timerBonusButton.gameObject.transform.localPosition = new Vector3(0, 0, -1);
					
					ts = TimeSpan.FromSeconds( remainingTime);
					
					m = ts.Minutes;
					s = ts.Seconds;
					
					timerText.Text = TextUtils.FormatTime (m, s);
					bonus_ready = false; 
				}
				
				remainingTime -= Time.deltaTime;
				innerTimer += Time.deltaTime;
				
				if (innerTimer >= 1f) {
					remainSeconds = (int)ts.TotalSeconds;
					SaveManager.SetString(DATE_KEY, DateTime.Now.ToString(), true);
					SaveManager.SetInt(KEY, remainSeconds);
					innerTimer = 0f;
				}
			} else
			{
				// bonus_ready makes the switch to the claim button happen once instead of on every
				// frame.
				if(!bonus_ready)
				{
					silverBonusButton.controlIsEnabled = true;
					silverBonusButton.gameObject.transform.localPosition = new Vector3(0,0,-1);
					
					timerBonusButton.controlIsEnabled = false;
					timerBonusButton.gameObject.transform.localPosition = new Vector3(0,0,200);	
					
					timerText.Text = "PUSH ME";
					bonus_ready = true; 
				} 
			}
		}
		
		void OnSilverButton(IUIObject btn) {
			
			// Opens the claim panel only when no other window is open.
			if (Game.GetWindowState().ExistWindows() == false) {
				HourBonusPanel.Create();
			}
		}
		
		void OnTimerButton(IUIObject btn) {
			HourBonusTimerPanel.Create();
		}
		
		/// <summary>
		/// Restarts the full hour and stores it; Update writes DATE_KEY on its next save.
		/// </summary>
		public void ResetTimer () 
		{
			silverBonusButton.controlIsEnabled = false;
			silverBonusButton.gameObject.transform.localPosition = new Vector3(0,0,200);
			
			timerBonusButton.controlIsEnabled = true;
			timerBonusButton.gameObject.transform.localPosition = new Vector3(0,0,-1);
			
			remainingTime = timerDuration;
			innerTimer = 0f;
			
			ts = TimeSpan.FromSeconds( remainingTime );
			
			remainSeconds = (int)ts.TotalSeconds;
			
			SaveManager.SetInt(KEY, remainSeconds);
		}

	}

	
}
