/*
 * Drives the bank bonus icon panel. Show and Hide run the panel's forward transitions and change
 * isVisible only when a transition completes. While the icon is visible, Update refreshes an
 * hours, minutes and seconds countdown to the end date from BankBonusController. Init attaches the
 * click action supplied by the controller.
 */
using UnityEngine;
using System;

namespace Veltafen {
	//simple panel icon (with pretty background) with a button.
	public class BankBonusNotifier : Singleton<BankBonusNotifier> {

		bool isVisible = false;
		
		[SerializeField] private UIButton btnAction;
		
		public void Init(Action clickAction) {
			btnAction.SetValueChangedDelegate(delegate(IUIObject btn) {
				if(clickAction != null) {
					clickAction();
				}
			});
		}
		
		public void Show() {
			// Calls made while a transition is running are dropped, and isVisible keeps its old
			// value until the transition delegate fires.
			if(!isVisible && !this.Panel().IsTransitioning)
			{
				this.Panel().AddTempTransitionDelegate(delegate(UIPanelBase p, EZTransition t)
				{
					isVisible = true;
				});
				
				this.Panel().BringInForward();
			}
		}
		
		public void Hide()
		{
			if(isVisible && !this.Panel().IsTransitioning)
			{
				this.Panel().AddTempTransitionDelegate(delegate(UIPanelBase p, EZTransition t)
				{
					isVisible = false;
				});
				
				this.Panel().DismissForward();
			}
		}
		
		public bool IsVisible()
		{
			return isVisible;
		}
		
		/// <summary>
		/// Seconds left at the last refresh. It starts above 1 so the first visible frame does not
		/// hide the icon.
		/// </summary>
		float timerDuration = 15.2f;
		public SpriteText timerText_hours;
		public SpriteText timerText_minutes;
		public SpriteText timerText_seconds;
		private TimeSpan ts;
		private int s;
		private int s1;
		private int s2;
		private int s3;
		private float innerTimer;
		
		
		void Start()
		{
			innerTimer = 0;
		}
		
		public float GetInnerTimer()
		{
			return innerTimer;
		}
		
		void Update()
		{
			if(IsVisible())
			{
				// innerTimer runs from 0 up to 1 second and then resets, so the text refreshes
				// only on frames within the first 0.1 s of each cycle.
				if(innerTimer < 0.1f)
				{

					// This uses the remaining time from the previous refresh and hides once it is
					// 1 second or less.
					if(timerDuration <= 1) Hide ();
					ts = Singleton<BankBonusController>.GetSingleton(false).GetBankBonusEndDate() - DateTime.Now;
					// TotalHours keeps hours beyond 24, so 1 day, 2 hours and 5 minutes shows as
					// 26:05 followed by seconds.
					s1 = (int) ts.TotalHours;
					s2 = ts.Minutes;
					s3 = ts.Seconds;
					timerDuration = (float) ts.TotalSeconds;
					timerText_hours.Text = string.Format("{0:00}", s1);
					timerText_minutes.Text = string.Format("{0:00}", s2);
					timerText_seconds.Text = string.Format("{0:00}", s3);
				}
				
				innerTimer += Time.deltaTime;
				if(innerTimer >= 1)
				{
					innerTimer = 0;
				}
			}
		}
	}
}
