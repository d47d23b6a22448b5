/*
 * Shows a pulsing notifier icon with a countdown to the end of the discount. Init binds the button
 * click to the given action and starts a pulse. Show and Hide bring the UIPanel in or out and
 * change isVisible only when the transition finishes. While visible, Update reads the end date
 * from DiscountController and writes hours, minutes and seconds, and calls Hide once one second or
 * less remains.
 */
using UnityEngine;
using System;

namespace Veltafen {

	public class DiscountNotifierPanel : MonoBehaviour {

		[SerializeField] private SpriteText timerText_hours;
		[SerializeField] private SpriteText timerText_minutes;
		[SerializeField] private SpriteText timerText_seconds;

		[SerializeField] private UIButton btnAction;

		private bool isVisible = false;
		private float timerDuration = 15.2f;
		private float innerTimer;
		private float curTime;
		
		private TimeSpan ts;
		
		private int s = 0;
		private int s1 = 0;
		private int s2 = 0;
		private int s3 = 0;
		

		public void Init(Action clickAction){

			btnAction.SetValueChangedDelegate (delegate(IUIObject btn) {
				if (clickAction != null){
					clickAction();
				}
			});

			btnAction.GetComponent<LoopPulse>().Animate (Vector3.one * 0.8f, Vector3.one * 1f, 2.0f);
		}

		public void Show () {
		
			// Calls made while a transition is running are ignored, so a Show that comes right
			// after Hide can be dropped.
			if (!isVisible && !GetComponent<UIPanel> ().IsTransitioning) {
				Debug.Log ("Discount Notifier Panel: Show : !isVisible");
				GetComponent<UIPanel>().AddTempTransitionDelegate(delegate(UIPanelBase p, EZTransition t) {
					Debug.Log ("Discount Notifier Panel: Init : isVisible = true");
					isVisible = true;
				});

				timerDuration = (float)(DiscountController.GetSingleton(false).GetDiscountEndDate() - DateTime.Now).TotalSeconds;
				curTime = timerDuration;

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
				
				// innerTimer adds up frame time and resets at 1 s, so the text refreshes only
				// during the first 0.1 s of each second; at 60 fps that is about six frames.
				if(innerTimer < 0.1f) {

					// update time text
					if (timerDuration <= 1) {
						Hide();

					}
					
					ts = DiscountController.GetSingleton(false).GetDiscountEndDate() -  DateTime.Now;
					// TotalHours is cut to a whole number and does not wrap at 24, so 30 h 5 min
					// left shows 30 hours.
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
