/*
 * Tracks one active bonus: its catalog data, looked up by id, and a countdown in seconds. Start
 * and Restart reset the countdown to the bonus duration, and StartWithRemainingTime resumes a
 * saved one. RemoveDelta counts down and clears the started flag once time reaches zero, which the
 * manager uses to drop the bonus.
 */
using UnityEngine;
using System;
using Veltafen.DataResources;

namespace Veltafen {
	public class ActiveBonusInfo {
		private float remainingTime;
		private BonusData data;
		private bool started;

		public ActiveBonusInfo(string bonusID) {
			data = Res.GetStoreResourceManager().GetBonusManager().GetBonus(bonusID);

			remainingTime = 0.0f;
		}

		public void Start() {
			remainingTime = data.GetDuration();
			
			started = true;
		}
		
		public bool IsStarted() {
			return started;
		}
		
		public void Restart() {
			remainingTime = data.GetDuration();
			
			started = true;
		}
		
		public void RemoveDelta(float dt) {
			remainingTime -= dt;
			
			if(remainingTime <= 0.0f) {
				started = false;
			}
		}

		public BonusData GetData() {
			return data;
		}

		public float GetRemainingTime() {
			return remainingTime;
		}

		/// <summary>
		/// Only hours, minutes and seconds are used, so a time of a day or more loses its days;
		/// 90000 s is passed on as 1 hour, 0 minutes, 0 seconds.
		/// </summary>
		public string GetRemainingString() {
			TimeSpan span = TimeSpan.FromSeconds(remainingTime);
			
			int h = span.Hours;
			int m = span.Minutes;
			int s = span.Seconds;
			
			return TextUtils.FormatTime(h, m, s);
		}
		
		public void StartWithRemainingTime(float rTime) {
			remainingTime = rTime;
			started = true;
		}
	}
}
