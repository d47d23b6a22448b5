/*
 * Counts search time upward and displays the remaining minutes and seconds. It sends a completed
 * message once the elapsed time reaches the duration. Time advances only while no window is open;
 * PauseTimer freezes it for a given length, and Penalty moves it forward. Nothing is counted until
 * StartTimer is called.
 */
using System;
using Veltafen.DataResources;
using UnityEngine;

namespace Veltafen
{
    [AddComponentMenu("Search/Search Timer")]
    public class SearchTimer : Singleton<SearchTimer>
	{
		[SerializeField]
        private GameObject warningBack;
		
		public SpriteText timerText;
		
		private bool started;
		private bool paused;
		
		private float innerTimer;
		private float timerDuration;
		
		private float pauseTimer;
		private float pauseDuration;
		
		private float remain;
		
		private TimeSpan ts;
		
		private int m;
		private int s;
		
		/// <summary>
		/// Adds to the elapsed time, so a 5 second penalty brings the end 5 seconds closer.
		/// </summary>
		public void Penalty(float secs)
		{
			this.innerTimer += secs;
		}
		
		private void Update()
		{
			if (Game.GetWindowState().ExistWindows() == false)
			{
				if (this.started && (this.paused == false))
				{
					this.innerTimer += Time.deltaTime;
					
					if (this.innerTimer >= this.timerDuration)
					{
						// Clearing started makes the completed message go out only once.
						this.started = false;
						
						MessageSender.SendSearchTimerCompletedMessage(this.timerDuration);
					}
					
					this.remain = this.timerDuration - this.innerTimer;
					
					// One second is subtracted before formatting. With 90.4 s remaining, the
					// display shows 01:29.
					ts = TimeSpan.FromSeconds(this.remain - 1);
					
					this.m = ts.Minutes;
					this.s = ts.Seconds;
					
			        // Once the time has run out, the seconds shown are clamped at zero.
			        if (this.s < 0) this.s = 0;
		            
					this.timerText.Text = TextUtils.FormatTime(this.m, this.s);
					
					// The warning background appears once 30 seconds or less remain and stays on.
					// StartTimer hides it again.
					if (this.remain <= 30 && this.warningBack.active == false)
					{
						this.warningBack.SetActiveRecursively(true);
					}
					
				}
				else if (this.started && this.paused)
				{
					// The pause countdown also advances only with no window open. When it runs
					// out, counting resumes on the next frame; until then the text shows the
					// localized stopped message.
					this.pauseTimer += Time.deltaTime;
					
					if (this.pauseTimer >= this.pauseDuration)
					{
						this.paused = false;
						
						return;
					}
					
					this.timerText.Text = Localization.GetText("stopped_timer");
				}
			}
		}
		
		public float GetValue()
		{
			return this.innerTimer;
		}
		
		public void StartTimer(float d)
		{
			this.timerDuration = d;
			// Starting resets the elapsed time, so a penalty applied earlier is discarded.
			this.innerTimer = 0;
			this.started = true;
			
			this.warningBack.SetActiveRecursively(false);
		}
		
		public void PauseTimer(float d)
		{
			// A pause before StartTimer is ignored. A new pause restarts the countdown with the
			// new length.
			if (this.started)
			{
				this.pauseDuration = d;
				this.pauseTimer = 0;
				this.paused = true;
			}
		}
		
		public void SetDefaultTimerText()
		{
			this.timerText.Text = "00:00";
		}

        public bool IsPaused()
        {
            return this.paused;
        }
	}
}
