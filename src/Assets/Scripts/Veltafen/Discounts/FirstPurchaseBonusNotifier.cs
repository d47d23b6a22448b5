/*
 * Shows a countdown icon for the first-purchase bonus and works with FirstPurchaseBonusController.
 * Show and Hide run the UIPanel transitions and change isVisible only when they finish. While
 * visible, Update works out the remaining time from the controller's start date and writes it as
 * two-digit hours, minutes and seconds.
 */
using UnityEngine;
using System;

namespace Veltafen {

	public class FirstPurchaseBonusNotifier : MonoBehaviour {

		private bool isVisible = false;
		private float timerDuration = 15.2f;
		
		public SpriteText timerText_hours;
		public SpriteText timerText_minutes;
		public SpriteText timerText_seconds;
		
		private TimeSpan ts;
		
		private int s = 0;
		private int s1 = 0;
		private int s2 = 0;
		private int s3 = 0;
		private float innerTimer;

		[SerializeField] private UIButton btnAction;
		
		public void Init(System.Action clickAction){
			
			btnAction.SetValueChangedDelegate (delegate(IUIObject btn) {
				if (clickAction != null){
					clickAction();
				}
			});
			
			btnAction.GetComponent<LoopPulse>().Animate (Vector3.one * 0.8f, Vector3.one * 1f, 2.0f);
		}
		
		public void Show () {
			
			if (!isVisible && !GetComponent<UIPanel> ().IsTransitioning) {

				GetComponent<UIPanel>().AddTempTransitionDelegate(delegate(UIPanelBase p, EZTransition t) {
					isVisible = true;
				});

				GetComponent<UIPanel> ().BringInForward ();
			}
		}
		
		public void Hide () {
			
			if (isVisible && !GetComponent<UIPanel> ().IsTransitioning) {
				GetComponent<UIPanel>().AddTempTransitionDelegate(delegate(UIPanelBase p, EZTransition t) {
					isVisible = false;
				});
				
				GetComponent<UIPanel> ().DismissForward ();
			}
		}
		
		public bool IsVisible () {
			return isVisible;
		}

		void Start(){

			innerTimer = 0;
		}
		
		void Update () {
			
			if (IsVisible ()) {	
				
				// innerTimer resets at 1 s, so the countdown refreshes only during the first 0.1 s
				// of each second the icon is visible.
				if(innerTimer < 0.1f) {

					// 172800 seconds is 48 hours, the same as the controller's 48 * 60 minute
					// window; a start 47.5 h ago leaves 1800 s, shown as 00:30:00.
					timerDuration = 172800f - (float)(System.DateTime.Now - FirstPurchaseBonusController.GetSingleton(false).GetStartOfBonusDate()).TotalSeconds;
					
					// update time text
					if (timerDuration <= 1) {
						timerText_hours.Text = string.Empty;
						timerText_minutes.Text = string.Empty;
						timerText_seconds.Text = string.Empty;
						Hide();
					}
					
					ts = TimeSpan.FromSeconds(timerDuration);
					
					// Hours come from TotalHours cut to a whole number, so values up to 48 can
					// appear; 47 h 59 min shows 47.
					s1 = (int)ts.TotalHours;
					s2 = ts.Minutes;
					s3 = ts.Seconds;

					timerDuration = (float)ts.TotalSeconds;
					
					
					timerText_hours.Text = String.Format("{0:00}", s1);
					timerText_minutes.Text = String.Format("{0:00}", s2);
					timerText_seconds.Text = String.Format("{0:00}", s3);
					}
				
				innerTimer += Time.deltaTime;
				if(innerTimer >= 1) {
					innerTimer = 0;
				}
			}
		}
	}
}
