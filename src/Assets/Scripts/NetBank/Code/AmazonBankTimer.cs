/*
 * Runs a per-second countdown that stands in front of a bank view. On enable it registers
 * RefreshTimer with AmazonUndergoundTimerSystem under the view's ID and subscribes to the
 * TimerController, and on disable it undoes both. RefreshTimer copies the active flag, the
 * remaining seconds and the completion callback, then chooses whether the countdown panel or the
 * view is visible. Each second tick lowers the count and redraws it, and at zero the view comes
 * back and the callback receives the view ID.
 */
using System;
using UnityEngine.Events;

namespace Veltafen
{
using UnityEngine;

	/// <summary>
	/// Values that RefreshTimer copies into the timer; timeFoNoActive is the starting count in
	/// seconds, so the default 100 shows 00:01:39 after the first tick.
	/// </summary>
	public class AmazonBankTimerData
	{
		public UnityEngine.Events.UnityAction<string> complete;
		public double LastTimeInnap;
		public string ID = string.Empty;
		public bool isActiveTimer = true;
		public int timeFoNoActive = 100;
	}

	public class AmazonBankTimer : MonoBehaviour, ITimerListener
	{	
		public BankView view;
		public SpriteText hours;
		public SpriteText minutes;
		public SpriteText seconds;
		public GameObject panel;

		protected TimeSpan ts;
		bool isActiveTimer;
		UnityAction<string> complete;
		/// <summary>
		/// Remaining seconds, lowered by one on each active tick; it stays -1 until RefreshTimer
		/// supplies a value.
		/// </summary>
		private double timeFoActive = -1;


		void OnEnable() {
			// Registration is keyed by view.ID, so the view must be assigned before the component
			// is enabled.
			AmazonUndergoundTimerSystem.setActionStart(view.ID, this.RefreshTimer);
			Singleton<TimerController>.GetSingleton(false).AddListener(this);
		}
		
		void OnDisable() {
			AmazonUndergoundTimerSystem.removeActionStart(view.ID);
			Singleton<TimerController>.GetSingleton(false).RemoveListener(this);
		}

		void RefreshTimer(AmazonBankTimerData data)
		{
			isActiveTimer = data.isActiveTimer;
			timeFoActive = data.timeFoNoActive;
			complete = data.complete;
			RefreshObjects();
		}

		void RefreshObjects()
		{
			// An active timer hides the product view and shows the countdown panel; an inactive
			// one does the reverse.
			if (isActiveTimer)
			{
				view.gameObject.SetActive(false);
				panel.SetActive(true);
			}
			else
			{
				view.gameObject.SetActive(true);
				panel.SetActive(false);
			}
		}

		/// <summary> Действие при обновлении каждую минуту </summary>
		public void UpdateTimerMinutes()
        {
        }
		
		/// <summary> Действие при обновлении каждую секунду </summary>
		public void UpdateTimerSeconds()
        {
			if(!isActiveTimer)
				return;
			timeFoActive = timeFoActive - 1;
			// TimeSpan.Hours holds only the hours part of the time of day, so 3725 seconds shows
			// 01:02:05 while 90000 seconds (one day and one hour) shows 01:00:00.
			ts = TimeSpan.FromSeconds(timeFoActive);
			hours.Text = string.Format("{0:00}", ts.Hours);
			minutes.Text = string.Format("{0:00}", ts.Minutes);
            seconds.Text = string.Format("{0:00}", ts.Seconds);
            if(timeFoActive == 0)
            {
            	CompleteTimer();
			}
        }

		void CompleteTimer()
		{
			// Clearing the flag before the callback stops further ticks from counting below zero.
			isActiveTimer = false;
			RefreshObjects();
			complete.Invoke(view.ID);
		}
	}
}
